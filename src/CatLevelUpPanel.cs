/*
 * Shows a level-up popup with the new level and reward amount, then grows in the background, title
 * and ring after a 0.2 second delay. show stores the values and schedules showAward, which resets
 * moving and starts showMovie. onClick on the black layer reads moving to decide whether a tap
 * closes the panel.
 */
using UnityEngine;
using DG.Tweening;

public class CatLevelUpPanel : BaseMonoBehaviour
{
    public GameObject black;
    public GameObject title;
    public GameObject ring;
    public GameObject bg;
    /// <summary>
    /// Gates closing by tap: while it is below 2, each tap only increments it. showMovie sets it to
    /// 3 once the title has grown, and after that a tap closes the panel.
    /// </summary>
    int moving = 0;

    private int _level;
    public UILabel tipTxt;
    public UILabel moneyTxt;
    UILabel upgradeTxt, ContinueTxt;
    public void Awake()
    {
        upgradeTxt = transform.Find("upgradeTxt").GetComponent<UILabel>();
        ContinueTxt = transform.Find("bg/ContinueTxt").GetComponent<UILabel>();
        upgradeTxt.text = Manager.Language.GetString("CatLevelUpPanel.upgradeTxt");
        ContinueTxt.text = Manager.Language.GetString("ClickCancelTip");
        UIEventListener.Get(black).onClick = onClick;
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }    

    void onClick(GameObject go)
    {
        if (moving >= 2)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            gameObject.SetActive(false);
        }
        else
            moving++;
    }

    static TweenCallback lm=null;
    public void show(int level, long count)
    {
        tipTxt.text = level + "";
        moneyTxt.text = StringUtil.formatCount(count);
        _level = level;
        CancelInvoke();
        ToolKit.delayCall(0.2f,showAward);
    }

    void showAward()
    {
        moving = 0;
        this.gameObject.SetActive(true);
        showMovie();
    }


    public void showMovie()
    {
        title.SetActive(false);
        ring.SetActive(false);
        // The background starts squashed to 0.1 height and grows to full height over 0.1 seconds;
        // then the title and the ring follow in turn.
        bg.transform.localScale = new Vector3(1, 0.1f);
        bg.transform.DOScaleY(1f, 0.1f).OnComplete(() =>
        {
            title.SetActive(true);
            title.transform.localScale = new Vector3(0.1f,0.1f);
            title.transform.DOScale(new Vector3(1, 1), 0.1f).OnComplete(() =>
            {
                ring.SetActive(true);
                ring.transform.localScale = new Vector3(0.1f, 0.1f);
                moving = 3;
                ring.transform.DOScale(new Vector3(1, 1), 0.15f).OnComplete(()=>{
                    
                });
            });
        });
    }
}
