/*
 * Runs the lucky-cat knock activity: a free or diamond-priced knock on the drum, the level and
 * experience display, a level-up popup and critical-hit text. Awake reads the free-knock count
 * from the act_neko_free setting and pauses both hand animations. OnEnable registers callbacks and
 * requests the state, and the reply reaches show through onInfo. A click plays showknock, which
 * sends ActNeko_knock partway through the animation. onKnock then refreshes the data, opens
 * levelUpPanel if the level moved away from oldLevel, which show saved, and calls show.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;

public class FortuneCatPanel : BaseMonoBehaviour
{
    public UISpriteAnimation hanf1;
    public UISpriteAnimation hanf2;
    public GameObject dagu;
    public GameObject mao;
    public GameObject tips;
    public GameObject tipBtn;
    public GameObject zuan;
    public UISprite lineBar;
    setting_info act_neko_free;
    /// <summary>
    /// Number of free knocks, parsed from the act_neko_free setting value; knocks past it cost the
    /// price from ActNekoPriceList.
    /// </summary>
    int maxCount;
    public CatLevelUpPanel levelUpPanel;
    /// <summary>
    /// Level seen by the last show. It is 0 before any show runs, which keeps onKnock from treating
    /// the first reply as a level-up.
    /// </summary>
    int oldLevel;
    public UILabel levelTxt;
    public UILabel freeTxt;
    public UILabel nowTxt;
    public UILabel nextTxt;
    public UILabel showTxt;
    UILabel describeTxt,ModulartitleTxt,clickTxt,currentTxt,afterTxt;

    void InitPanel()
    {
        describeTxt = transform.Find("Sprite/Sprite/describeTxt").GetComponent<UILabel>();
        ModulartitleTxt = transform.Find("ModulartitleTxt").GetComponent<UILabel>();
        clickTxt = transform.Find("clickTxt").GetComponent<UILabel>();
        currentTxt = transform.Find("di/currentTxt").GetComponent<UILabel>();
        afterTxt = transform.Find("di/afterTxt").GetComponent<UILabel>();
        InitDefaultUIlabel();
    }

    void InitDefaultUIlabel()
    {
        describeTxt.text = Manager.Language.GetString("FortuneCatPanel.describeTxt");
        ModulartitleTxt.text = Manager.Language.GetString("FortuneCatPanel.ModulartitleTxt");
        clickTxt.text = Manager.Language.GetString("FortuneCatPanel.clickTxt");
        currentTxt.text = Manager.Language.GetString("FortuneCatPanel.currentTxt");
        afterTxt.text = Manager.Language.GetString("FortuneCatPanel.afterTxt");
    }

    // Use this for initialization
    void Awake()
    {
        InitPanel();
        act_neko_free = Cache.SettingInfo["act_neko_free"];
        hanf1.ResetToBeginning();
        hanf2.ResetToBeginning();
        hanf1.Pause();
        hanf2.Pause();
        UIEventListener.Get(dagu).onClick = onClick;
        UIEventListener.Get(tipBtn).onPress = onPress;
        maxCount = System.Convert.ToInt32(act_neko_free.value);
    }

    public void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.ActNeko_knock, onKnock);
            Socket.addCallBack(CMD.ActNeko_getinfo, onInfo);
            Socket.Send(CMD.ActNeko_getinfo);
        }
    }

    public void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.ActNeko_knock, onKnock);
            Socket.removeCallBack(CMD.ActNeko_getinfo, onInfo);
        }
    }

    void onInfo(JsonData msg)
    {
        Data.activity.initActCat(msg["data"]);
        show();
    }

    void onKnock(JsonData msg)
    {
        Data.activity.initActCat(msg["data"]);
        // The popup amount is the level_up_reward of the entry keyed level - 1, which show
        // displayed as the next reward before the level rose. A null entry falls back to the entry
        // keyed by the list Count.
        if (oldLevel != 0 && oldLevel != Data.activity.actCat.level)
        {
            //升级了
            var catInfo = Cache.ActNekoList[Data.activity.actCat.level - 1];
            if (catInfo == null)
                catInfo = Cache.ActNekoList[Cache.ActNekoList.Count];
            var res = ResInfo.str2info(catInfo.level_up_reward);
            levelUpPanel.show(Data.activity.actCat.level, res.num);
        }
        show();
        //升级奖励：
        BaseMonoBehaviour.main.diamond.show(500,2);
        if (Data.activity.actCat.crit > 1)
        {
            //暴击 多一个小动画；动画效果与大厅左侧预活动类似，文字显示(形如： 暴击2倍 暴击3倍）
            showTxt.gameObject.SetActive(true);
            showTxt.text = string.Format(Manager.Language.GetString("FortuneCatPanel.showTxt"), Data.activity.actCat.crit);
            // The crit text drops in from ten times its size to normal over 0.15 seconds, then
            // hides 2 seconds after the tween finishes.
            var ts = MovieUtils.getComponent<TweenScale>(showTxt.gameObject);
            ts.delay = 0;
            ts.duration = 0.15f;
            ts.from = new Vector2(10, 10);
            ts.to = new Vector2(1, 1);
            ts.ignoreTimeScale = false;
            ts.ResetToBeginning();
            ts.PlayForward();
            // Clearing first keeps a single finish handler; without it each crit would add another
            // hide callback.
            ts.onFinished.Clear();
            EventDelegate.Add(ts.onFinished, () =>
            {
                MovieUtils.delayCall(showTxt.gameObject, 2f, () =>
                {
                    showTxt.gameObject.SetActive(false);
                });
            });
        }
    }

    public void show()
    {
        levelTxt.text = "Lv." + Data.activity.actCat.level;
        oldLevel = Data.activity.actCat.level;
        // Free knocks left = maxCount - num, so maxCount 3 and num 1 leave 2. Data.role.act_neko
        // is set to 1 while any remain.
        if (maxCount - Data.activity.actCat.num > 0)
        {
            //免费
            Data.role.act_neko = 1;
            freeTxt.text = string.Format(Manager.Language.GetString("FortuneCatPanel.freeTxt"), maxCount - Data.activity.actCat.num);
            zuan.SetActive(false);
        }
        else
        {
            //开钻
            Data.role.act_neko = 0;
            zuan.SetActive(true);
            // Paid knocks are numbered from 1: with maxCount 3, num 3 gives k = 1 and num 5 gives
            // k = 3. When no price entry is found for k, the entry keyed by the list Count is
            // used.
            int k = Data.activity.actCat.num - maxCount + 1;
            var priceInfo = Cache.ActNekoPriceList[k] ?? Cache.ActNekoPriceList[Cache.ActNekoPriceList.Count];
            var itemBase = ResInfo.str2item(priceInfo.price);
            freeTxt.text = string.Format(Manager.Language.GetString("FortuneCatPanel.freeTxt1"),itemBase.num, itemBase.baseInfo.name);
        }
        // The entry for the current level gives the coin amount, the next-level reward and the
        // experience target. The fill is exp over that target, so 30 of 120 gives 0.25.
        var catInfo = Cache.ActNekoList[Data.activity.actCat.level];
        if (catInfo == null)
            catInfo = Cache.ActNekoList[Cache.ActNekoList.Count];
        var now = ResInfo.str2info(catInfo.coin);
        var next = ResInfo.str2info(catInfo.level_up_reward);
        nowTxt.text = "x" + StringUtil.formatCount(now.num);
        nextTxt.text = "x" + StringUtil.formatCount(next.num);
        // Multiplied by 1f so the division is done in floating point; catInfo.exp of 0 gives infinity or
        // NaN.
        lineBar.fillAmount = Data.activity.actCat.exp / (catInfo.exp * 1f);
        // Re-enables the drum collider that a free knock disabled, so another click is accepted
        // only after the server reply has run show.
        dagu.gameObject.GetComponent<BoxCollider>().enabled = true;
    }


    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == dagu)
        {
            if (maxCount - Data.activity.actCat.num > 0)
            {
                //免费
                showknock();
                dagu.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                //开钻
                int k = Data.activity.actCat.num - maxCount + 1;
                var priceInfo = Cache.ActNekoPriceList[k] ?? Cache.ActNekoPriceList[Cache.ActNekoPriceList.Count];
                var itemBase = ResInfo.str2item(priceInfo.price);
                // Knocks only when the player confirms; a ticked box also records
                // DiamondsTip.CatBuy through addDiamondsTip.
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"),
                    string.Format(Manager.Language.GetString("FortuneCatPanel.DiamondsDialog"),itemBase.num),
                    Data.checkDiamondsTip(DiamondsTip.CatBuy), (yes,check) =>
                    {
                        if (yes)
                        {
                            showknock();
                            if (check)
                            {
                                Data.addDiamondsTip(DiamondsTip.CatBuy);
                            }
                        }
                    });
            }
        }
    }

    void showknock()
    {
        hanf1.Play();
        // The cat squashes and recovers twice in 0.12 second steps. The knock request goes out
        // when the third step finishes, about 0.36 seconds in, while the last step is still
        // running.
        mao.transform.DOScale(new Vector3(1.02f, 0.98f), 0.12f).OnComplete(()=> 
        {
            mao.transform.DOScale(Vector3.one, 0.12f).OnComplete(()=> 
            {
                mao.transform.DOScale(new Vector3(1.02f, 0.98f), 0.12f).OnComplete(()=> 
                {
                    mao.transform.DOScale(Vector3.one, 0.12f);
                    Socket.Send(CMD.ActNeko_knock);
                });
            });
        });
        // The drum animation starts 0.15 seconds after the cat's. It plays the drum sound once at
        // the start and again when the first squash ends.
        ToolKit.delayCall(0.15f, () =>
        {
            SoundUtils.PlaySFX("dagu");
            hanf2.Play();
            dagu.transform.DOScale(new Vector3(1.05f, 0.96f), 0.1f).OnComplete(()=> 
            {
                SoundUtils.PlaySFX("dagu");
                dagu.transform.DOScale(Vector3.one, 0.1f).OnComplete(()=> 
                {
                    dagu.transform.DOScale(new Vector3(1.05f, 0.96f), 0.1f).OnComplete(()=> 
                    {
                        dagu.transform.DOScale(Vector3.one, 0.1f);
                    });
                });
            });
        });
    }

    void onPress(GameObject go, bool state)
    {
        // The tooltip shows while the tip button is held down and hides on release.
        if (state)
        {
            UITooltip.Show(Manager.Language.GetString("FortuneCatPanel.UITooltip"));
        }
        else
        {
            UITooltip.Hide();
        }
    }
}
