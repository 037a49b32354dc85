using UnityEngine;
using LitJson;

/// <summary>
/// One magic-girl tier: its power, a fight button and the raid buttons (one raid or ten), which
/// only work on a tier already beaten. Tier 1 spends divine power, tiers 2 and 3 their books; when
/// they run short the buy popup opens, and the bought attempt repeats the action.
/// </summary>
public class MagicGirlItem : BaseMonoBehaviour
{
    public UILabel cpiTxt;
    public GameObject challengeBtn1;
    public UIButton pillageBtn1;
    public UIButton pillageBtn2;
    public MagicGirlPanel magicGirlPanel;
    private int _level;

    void Awake()
    {
        UIEventListener.Get(challengeBtn1).onClick = onClick;
        UIEventListener.Get(pillageBtn1.gameObject).onClick = onClick;
        UIEventListener.Get(pillageBtn2.gameObject).onClick = onClick;
    }

    public void show(int level, int cpi, bool canPillage)
    {
        _level = level;
        cpiTxt.text = StringUtil.formatCount(cpi);
        pillageBtn1.isEnabled = canPillage;
        pillageBtn2.isEnabled = canPillage;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // kind as in the buy reply's from: 1 fight, 2 one raid, 3 ten raids
        int kind = go == challengeBtn1 ? 1 : go == pillageBtn1.gameObject ? 2 : 3;
        int have = _level == 1 ? Data.activity.actMagicGirl.num : Data.bag.getItemCount("magical_girl_book_" + _level);
        if (have < (kind == 3 ? 10 : 1))
        {
            int buyCount = System.Convert.ToInt32(Data.activity.actMagicGirl.buyList[_level.ToString()].ToString());
            magicGirlPanel.buyPanel.show(buyCount, _level, kind + ":" + _level);
            return;
        }
        JsonData data = new JsonData();
        data["level"] = _level;
        if (kind == 1)
        {
            Socket.Send(CMD.ActMagicalGirl_fire, data);
        }
        else
        {
            data["batch"] = kind - 2;
            Socket.Send(CMD.ActMagicalGirl_pillage, data);
        }
    }
}
