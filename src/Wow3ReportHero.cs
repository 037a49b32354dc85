/*
 * Fills one troop's card in a battle report. The card shows the leader's name, a weapon type icon,
 * the alliance, a bar of surviving against total soldiers and the avatar, then one row per hero.
 * Awake finds the child widgets by fixed paths and sets the four static labels. Each show refills
 * everything, destroying the previous rows before cloning the row template once for each hero in
 * the report.
 */
using UnityEngine;

public class Wow3ReportHero : BaseMonoBehaviour
{
    private UILabel heroNameTxt;        //英雄名字显示文本
    private UILabel allianceTxt;        //联盟名字显示文本
    private UISprite major;             //专长类型显示图片

    private BaseAvatar Avatar;          //军团长形象图片

    /// <summary>
    /// Although public, this field is overwritten in InitPanel from the child path "progressSp".
    /// </summary>
    public UISprite progressSp;         //军队数量进度条
    private UILabel progressTxt;        //军队数量进度文本

    private UIScrollView scrollView;    //军队数量滚动列表
    private UIGrid Grid;                //兵种显示面板
    private GameObject resultItem;      //兵种实例模板

    private UILabel LabelTxt1;
    private UILabel LabelTxt2;
    private UILabel LabelTxt3;
    private UILabel LabelTxt4;

    void Awake()
    {
        InitPanel();
    }

    void InitPanel()
    {
        heroNameTxt = transform.Find("heroNameTxt").GetComponent<UILabel>();
        allianceTxt = transform.Find("allianceTxt").GetComponent<UILabel>();
        progressSp = transform.Find("progressSp").GetComponent<UISprite>();
        progressTxt = transform.Find("progressSp/progressTxt").GetComponent<UILabel>();
        major = transform.Find("major").GetComponent<UISprite>();

        Avatar = transform.Find("Avatar").GetComponent<BaseAvatar>();

        scrollView = transform.Find("scrollView").GetComponent<UIScrollView>();
        Grid = transform.Find("scrollView/Grid").GetComponent<UIGrid>();
        resultItem = transform.Find("scrollView/resultItem").gameObject;

        LabelTxt1 = transform.Find("Panel/image/LabelTxt1").GetComponent<UILabel>();
        LabelTxt2 = transform.Find("Panel/image/LabelTxt2").GetComponent<UILabel>();
        LabelTxt3 = transform.Find("Panel/image/LabelTxt3").GetComponent<UILabel>();
        LabelTxt4 = transform.Find("Panel/image/LabelTxt4").GetComponent<UILabel>();

        LabelTxt1.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt1", "");
        LabelTxt2.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt2", "");
        LabelTxt3.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt3", "");
        LabelTxt4.text = Manager.Language.GetString("Wow3ReportHero.LabelTxt4", "");
    }

    /// <summary>
    /// 显示报表
    /// </summary>
    /// <param name="info">报表属性。</param>
    public void show(WorldWarData.ReportTroop info)
    {
        // An empty name falls back to the leader; either way the name is formatted with the
        // troop's quality.
        heroNameTxt.text = string.IsNullOrEmpty(info.name) ? HeroConstants.getHeroName(info.leader, info.quality) : HeroConstants.getHeroName(info.name, info.quality);
        // The icon sprite name is built from the weapon type, so weapon_type 3 selects "type3".
        major.spriteName = "type" + info.weapon_type;
        // An empty alliance shows a default string taken from a ReportPanel language key.
        allianceTxt.text = string.IsNullOrEmpty(info.alliance) ? Manager.Language.GetString("Wow3ReportPanel.allianceTxt", "") : info.alliance;

        // 军队数量进度条
        progressSp.fillAmount = (float)info.alive / (float)info.total;
        // Example: 300 alive of 1200 gives a bar fill of 0.25 and the text "300/1200".
        progressTxt.text = string.Format("{0}/{1}", info.alive, info.total);

        // 军团长形象
        Avatar.show(info.mod);

        // 报表英雄实例
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay stable while this loop runs.
            Destroy(Grid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < info.heroList.Count; i++)
        {
            WorldWarData.ReportHero item = info.heroList[i];
            // The template lives under scrollView, not under Grid, so the clearing loop never
            // destroys it. Each copy is explicitly activated after cloning.
            GameObject go = NGUITools.AddChild(Grid.gameObject, resultItem);
            go.gameObject.SetActive(true);
            showHeroItem(go.transform, item);
        }
        Grid.enabled = true;
        scrollView.ResetPosition();
    }

    /// <summary>
    /// 显示报表兵类属性。
    /// </summary>
    /// <param name="item"></param>
    /// <param name="info"></param>
    void showHeroItem(Transform item, WorldWarData.ReportHero info)
    {
        // Each row looks up its widgets by fixed child names and shows the hero's head icon,
        // wounded, alive and total counts, and level.
        UISprite mod = item.Find("mod").GetComponent<UISprite>();
        UILabel hurtTxt = item.Find("hurtTxt").GetComponent<UILabel>();
        UILabel lastTxt = item.Find("lastTxt").GetComponent<UILabel>();
        UILabel allTxt = item.Find("allTxt").GetComponent<UILabel>();
        UILabel levelTxt = item.Find("levelTxt").GetComponent<UILabel>();

        Res.showHeadIcon(mod, info.mod, false);
        hurtTxt.text = info.wounded.ToString();
        lastTxt.text = info.alive.ToString();
        allTxt.text = info.num.ToString();
        levelTxt.text = info.level.ToString();
    }
}
