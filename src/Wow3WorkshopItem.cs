/*
 * Shows one rune workshop slot as one of four looks: locked, empty, finished or in progress. The
 * panel calls show with the slot's server record (or null) and a lock flag. show sets state,
 * switches child objects through OnNotMake, OnMaking or OnMakeEnd, and for a live record starts a
 * one-second countdown of _expire minus Data.role.local_time. It then starts showMovie, which
 * rotates the cube, wires the click handlers and finally slides the item to its resting place.
 * Clicks send pick or speed requests over Socket, and the panel passes the replies back through
 * OnRefresh, OnSpeed or a new show.
 */
using UnityEngine;
using DG.Tweening;
using LitJson;
using UnityEngine.UI;

public class Wow3WorkshopItem : BaseMonoBehaviour {
    public UILabel timeTxt;
    public UILabel stateTxt;
    public GameObject makeEnd;
    public GameObject making;
    public GameObject lockGo;
    public GameObject completeGo;
    public Wow3WorkshopFormula wow3WorkshopFormula;
    public UIButton addBtn;
    public UIButton accelerateBtn;
    private WorldWarRuneData.WorkShopInfo _info;
    private WorldWarData.ScienceInfo sinfo;

    private wow_city_science scinfo;
    private int _expire;
    private float per = 1f;
    public GameObject cube;
    private int maked;
    private int index;
    private int state = -1; //0锁住 1未开始打造 2已经完毕 3打造中
    private GameObject lightBoxGo;
    public UILabel workNumTxt;
    public UILabel accelerteTxt;
    public GameObject number;

    private int _slot;
    void Awake() {
        lightBoxGo = timeTxt.transform.Find("lightBoxGo").gameObject;
        // These are the resting positions for slots 1 to 4; onShowAnimationEnd reads them with vecs[_slot - 1].
        // The panel's OnDisable moves the items back to other start positions, so the tween in onShowAnimationEnd
        // runs again on each open.
        vecs = new Vector3[] { new Vector3(-400, -85, 0), new Vector3(450, -85, 0), new Vector3(-400, -330, 0), new Vector3(450, -330, 0) };
    }

    private float x;
    private float y;
    private float y1;
    private Vector3[] vecs;

    void onShowAnimationEnd() {
        // maked records that the completion pop-in has already played; it is set only here and in
        // OnSpeed and never cleared, so a slot found finished at show time scales completeGo in
        // once per item instance.
        if (state == 2 && maked == 0) {
            maked = 1;
            OnMakeEnd();
        }

        // _slot must be 1 to 4 to index vecs.
        transform.DOLocalMove(vecs[_slot - 1], 0.2f);
        number.transform.DOLocalMoveY(86, 0.2f);
    }

    void showMovie() {
        y1 = gameObject.transform.localPosition.y;
        // Items lying below -100, such as the lower row that the panel places at -330, start 0.2
        // seconds after the upper row at -85.
        if (y1 < -100) {
            Invoke("showAnimation", 0.2f);
        } else {
            showAnimation();
        }
    }

    /// <summary>
    /// Handlers are wired in showAnimation, so clicks do nothing until the first show has run.
    /// </summary>
    private void OnClicked(GameObject go) {
        if (addBtn.gameObject == go) {
            if (wow3WorkshopFormula) {
                wow3WorkshopFormula.show(_slot);
            }
        } else if (lockGo == go) {
            Dialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("Wow3WorkshopItem.lock"), _slot), (yes) => {
                if (yes) {
                    main.hideWorkShopPanel();
                    main.showWorldWarPanel();
                    // 20 is the same key used for Cache.WowCityScienceList in show, the science
                    // that unlocks slots.
                    main.skip2Wow3SciencePanel(3, 20);
                }
            }, 0, Manager.Language.GetString("BtnGoto"));
        } else if (makeEnd == go) {
            JsonData msg = new JsonData();
            msg["slot"] = _slot;
            // The reply reaches the panel's OnPickEnd, which redraws this slot as empty.
            Socket.Send(CMD.WorldWar_pickRune, msg);
        } else if (accelerateBtn.gameObject == go) {
            // With accelerate items, the dialog shows a cost of 1 and the count held, and the
            // request carries no gold flag. Without them, the price comes from the
            // wow_rune_clearcd_cost setting and gold = 1 is sent. Each case keeps its own dialog
            // tip key, stored when the check option is ticked.
            if (Data.bag.getItemCount("wow_rune_accelerate") > 0) {
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("Wow3WorkshopItem.DiamondsDialog1"), 1, Data.bag.getItemCount("wow_rune_accelerate")), Data.checkDiamondsTip(DiamondsTip.WorkShopHaveAcc), (yes, check) => {
                    if (yes) {
                        JsonData msg = new JsonData();
                        msg["slot"] = _slot;
                        Socket.Send(CMD.WorldWar_speedRune, msg);
                        if (check) {
                            Data.addDiamondsTip(DiamondsTip.WorkShopHaveAcc);
                        }
                    }
                });
            } else {
                setting_info info = Cache.SettingInfo["wow_rune_clearcd_cost"];
                DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("Wow3WorkshopItem.DiamondsDialog2"), ResInfo.str2item(info.value).num), Data.checkDiamondsTip(DiamondsTip.WorkShopNoAcc), (yes, check) => {
                    if (yes) {
                        JsonData msg = new JsonData();
                        msg["slot"] = _slot;
                        msg["gold"] = 1;
                        Socket.Send(CMD.WorldWar_speedRune, msg);
                        if (check) {
                            Data.addDiamondsTip(DiamondsTip.WorkShopNoAcc);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// isLock wins over info; a null info means an empty slot. _expire changes only when info is
    /// non-null, and reduceTime stops itself while _info is null.
    /// </summary>
    public void show(WorldWarRuneData.WorkShopInfo info, bool isLock, int slot) {
        _info = info; _slot = slot;
        if (info != null) {
            _expire = info.expire;
        }
        
        // scinfo is set before the lock branch returns because getAccTime reads its level_max
        // whenever OnMaking runs.
        scinfo = Cache.WowCityScienceList[20];
        if (isLock) {
            state = 0;
            lockGo.SetActive(true);
            lockGo.transform.Find("lockTxt").GetComponent<UILabel>().text = string.Format(Manager.Language.GetString("Wow3WorkshopItem.lockTxt"), scinfo.name, slot);
            accelerateBtn.gameObject.SetActive(false);
            addBtn.gameObject.SetActive(false);
            showMovie();
            return;
        }
        if (info == null) {
            state = 1;
            timeTxt.text = Manager.Language.GetString("Wow3WorkshopItem.timeTxt");
            stateTxt.text = Manager.Language.GetString("Wow3WorkshopItem.stateTxt");
            OnNotMake();
            showMovie();
        } else {
            if (info.done == 1) {
                state = 2;
                OnMakeEnd();
            } else {
                state = 3;
                OnMaking();
            }
            // Remaining time is _expire minus the local clock, for example expire 1000 and local
            // time 940 gives 60 seconds to format.
            timeTxt.text = StringUtil.timeFormat((-Data.role.local_time + _expire), true, false) + "";
            showMovie();
            // Cancelling first keeps repeated show calls from stacking timers, and the direct call
            // updates the label without waiting a second.
            CancelInvoke("reduceTime");
            reduceTime();
            InvokeRepeating("reduceTime", 1f, 1f);
            index++;
        }
    }

    /// <summary>
    /// Reads the base seconds from the wow_rune_accelerate_time setting. type_value_2 of level row
    /// 12004 is a percent bonus, added only when science 20 is at its max level. The result is
    /// whole minutes: 1800 seconds with "50" gives 2700, which is 45.
    /// </summary>
    int getAccTime()
    {
        int seconds = 0;
        setting_info setting = Cache.SettingInfo["wow_rune_accelerate_time"];
        seconds = int.Parse(setting.value);
        
        wow_city_science_level data = Cache.WowCityScienceLevelList[12004];

        float bonus = int.Parse(data.type_value_2) / 100f;
        if (Data.worldWar.scienceList != null && Data.worldWar.scienceList.ContainsKey(20))
        {
            sinfo = Data.worldWar.scienceList[20];
            if (sinfo.level == scinfo.level_max)
            {
                seconds = Mathf.CeilToInt(seconds * (1 + bonus));
            }
        }
        return seconds / 60;
    }

    /// <summary>
    /// Redraws the countdown each second from _expire, so OnRefresh and OnSpeed only need to change
    /// _expire.
    /// </summary>
    void reduceTime() {
        if (_info == null) {
            CancelInvoke("reduceTime");
            return;
        }
        timeTxt.text = StringUtil.timeFormat((-Data.role.local_time + _expire), true, false) + "";
    }

    /// <summary>
    /// Switches to the in-progress look with the new end time from the make reply.
    /// </summary>
    public void OnRefresh(int type, int expire) {
        OnMaking();

        _expire = expire;
        timeTxt.text = StringUtil.timeFormat((-Data.role.local_time + _expire), true, false) + "";
    }

    /// <summary>
    /// done == 1 sets maked first so OnMakeEnd plays the scale-in; otherwise the light sprite
    /// animation plays and the time label takes the new expire.
    /// </summary>
    public void OnSpeed(int expire, int done) {
        _expire = expire;
        if (done == 1) {
            maked = 1;
            OnMakeEnd();
        } else {
            lightBoxGo.SetActive(true);
            lightBoxGo.GetComponent<UISpriteAnimation>().Play();
            OnMaking();
            timeTxt.text = StringUtil.timeFormat((-Data.role.local_time + expire), true, false) + "";
        }
    }

    void SetGameState(bool value, params GameObject[] list) {
        for (int i = 0; i < list.Length; i++) {
            list[i].SetActive(value);
        }
    }

    /// <summary>
    /// Shows the pick button and the finished marker and hides the rest; completeGo grows from zero
    /// to full size over 0.5 seconds only when maked is 1.
    /// </summary>
    void OnMakeEnd() {
        SetGameState(true, makeEnd, completeGo);
        SetGameState(false, timeTxt.gameObject, making, stateTxt.gameObject, addBtn.gameObject, accelerateBtn.gameObject, lockGo);

        if (maked == 1) {
            completeGo.transform.localScale = Vector3.zero;
            completeGo.transform.DOScale(Vector3.one, 0.5f);
        }
    }

    void OnMaking() {
        // getAccTime needs scinfo, so a show must come before any OnRefresh or OnSpeed.
        accelerteTxt.text = string.Format(Manager.Language.GetString("Wow3WorkshopItem.accelerteTxt"), getAccTime());
        stateTxt.text = Manager.Language.GetString("Wow3WorkshopItem.stateTxt1");
        SetGameState(false, makeEnd, completeGo, addBtn.gameObject, lockGo);
        SetGameState(true, timeTxt.gameObject, making, stateTxt.gameObject, accelerateBtn.gameObject);
    }

    void OnNotMake() {
        SetGameState(true, timeTxt.gameObject, stateTxt.gameObject, addBtn.gameObject);
        SetGameState(false, completeGo, making, makeEnd, accelerateBtn.gameObject, lockGo);
    }

    public void showAnimation()
    {
        x = cube.transform.localRotation.x;
        y = cube.transform.localRotation.y;
        // The rotation tween runs for 0.2 seconds with z set to 0, and its completion starts
        // onShowAnimationEnd.
        cube.transform.DORotate(new Vector3(x, y, 0), 0.2f).OnComplete(onShowAnimationEnd);

        // onClick is assigned, not added, so repeated shows keep a single handler on each object.
        UIEventListener.Get(addBtn.gameObject).onClick = OnClicked;
        UIEventListener.Get(makeEnd).onClick = OnClicked;
        UIEventListener.Get(accelerateBtn.gameObject).onClick = OnClicked;
        UIEventListener.Get(lockGo).onClick = OnClicked;
    }
}
