/*
 * Displays one union member row. show() stores the member and fills the icon, rank badge, name,
 * level, power count and an online or last-seen label. The look button opens that member's player
 * info using the stored uid.
 */
using System;
using UnityEngine;

public class KnightFormationItem : BaseMonoBehaviour
{

    public UISprite icon;
    public GameObject leaderSign;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel numTxt;
    public UILabel stateTxt;
    public GameObject lookBtn;

    /// <summary>
    /// Set by show() and read by the look button to get the uid.
    /// </summary>
    private KnightData.MemberInfo _info;

    public void Awake()
    {
        UIEventListener.Get(lookBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == lookBtn)
        {
            main.showPlayerInfoPanel(_info.uid);
        }
    }

    public void show(KnightData.MemberInfo info)
    {
        gameObject.SetActive(true);
        _info = info;
        Res.showHeadIcon(icon, info.mod, true);
        // pos 4 hides the badge, and 1 to 3 each choose a sprite. Any other pos keeps the badge
        // visible with whatever sprite it already had.
        if (info.pos != 4)
        {
            leaderSign.SetActive(true);
            UISprite sprite = leaderSign.GetComponent<UISprite>();
            if (info.pos == 1)
            {
                sprite.spriteName = "dtz";
            }
            else if (info.pos == 2)
            {
                sprite.spriteName = "ftz";
            }
            else if (info.pos == 3)
            {
                sprite.spriteName = "gjqs";
            }
        }
        else
        {
            leaderSign.SetActive(false);
        }
        nameTxt.text = HeroConstants.getHeroName(info.role_name,info.quality);
        levelTxt.text = info.level.ToString();
        numTxt.text = StringUtil.formatCount(info.cpi);

        if (info.online == 1)
        {
            stateTxt.text = Manager.Language.GetString("KnightFormationItem.stateTxt");
        }
        else
        {
            // Both timestamps become DateTime values, and Duration makes the gap positive. Under
            // 60 minutes shows minutes, up to 24 hours shows hours, and beyond that shows days.
            // For example, 90 minutes gives TotalHours 1.5, which Convert.ToInt32 rounds to 2.
            DateTime onlineTime = StringUtil.ConvertIntDateTime(info.time);
            TimeSpan lastTime = new TimeSpan(onlineTime.Ticks);
            TimeSpan lostTime = new TimeSpan(StringUtil.ConvertIntDateTime(Data.role.local_time).Ticks);
            TimeSpan span = lastTime.Subtract(lostTime).Duration();

            if (span.TotalMinutes < 60)
            {
                stateTxt.text = string.Format(Manager.Language.GetString("KnightFormationItem.stateTxt1"), Convert.ToInt32(span.TotalMinutes));
            }
            else if (span.TotalHours <= 24)
            {
                stateTxt.text = string.Format(Manager.Language.GetString("KnightFormationItem.stateTxt2"), Convert.ToInt32(span.TotalHours));
            }
            else
            {
                stateTxt.text = string.Format(Manager.Language.GetString("KnightFormationItem.stateTxt3"), Convert.ToInt32(span.TotalDays));
            }
        }
    }
}
