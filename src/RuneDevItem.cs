/*
 * Shows one row of the rune upgrade list. show reads the rune's cache entry by sysid and fills the
 * name, rating, icons and enchant figures. It then takes the current and next tiers from the
 * evolution table, indexed from 1 up to its count, to set the effect texts, the material cost and
 * whether the upgrade button or the max label shows. A click on the row opens runeMsgPanel and a
 * click on btnOpt opens runeDevSelectPanel, each given this rune, after setScrollBar is called on
 * the panel.
 */
using UnityEngine;

public class RuneDevItem : BaseMonoBehaviour {

    public WorldWarRuneData.RuneInfo _info;
    RuneDevPanel _panel;
    public GameObject btnOpt;
    public UISprite runeBg;
    public UISprite runeIcon;
    public UISprite btnImg;
    public UILabel runeNameTxt;
    public UILabel runeHeroNameTxt;
    public UILabel runeFumoValue;
    public UILabel runeUpValue;
    public UILabel runeFightNum;
    public UILabel btnNameTxt;
    public UILabel constTxt;
    public UILabel currentEffTxt;
    public UILabel nextEffTxt;
    public UILabel runeEcmValueTxt;
    public UILabel devTxt;
    public UILabel MaxLevelTxt;
    bool canUp;
    int upCon;
    public RuneMsgPanel runeMsgPanel;
    public RuneDevSelPanel runeDevSelectPanel;

    public UILabel BtnDevTxt;
    public UILabel SameRuneTxt;
    public UILabel FightTxt;

    void Start()
    {
        BtnDevTxt.text = Manager.Language.GetString("RuneItem.BtnChangeTxt");
        SameRuneTxt.text = Manager.Language.GetString("RuneDevItem.SameRuneTxt");
        FightTxt.text = Manager.Language.GetString("RuneDevItem.FightTxt");
        btnNameTxt.text = Manager.Language.GetString("RuneDevItem.btnDevTxt");
        // The rating caption is the label on runeFightNum's parent.
        runeFightNum.transform.parent.GetComponent<UILabel>().text = Manager.Language.GetString("RunePanel.gradeTxt");

        UIEventListener.Get(gameObject).onClick = this.OnClicked;
        UIEventListener.Get(btnOpt).onClick = this.OnClicked;
    }


    void OnClicked(GameObject go)
    {
        _panel.setScrollBar();
        if (gameObject == go)
        {
            runeMsgPanel.show(_info);
        }
        else if(btnOpt == go)
        {
            runeDevSelectPanel.show(_info);
        }
    }

    public void show(WorldWarRuneData.RuneInfo info, RuneDevPanel panel)
    {
        gameObject.SetActive(true);
        this._info = info;
        _panel = panel;
        wow_rune_info runeInfo = Cache.WowRuneInfoList[info.sysid];
        runeNameTxt.text = ItemConstants.getColorNameByQuality(runeInfo.name, runeInfo.quality) + "  +" + info.upgrade;
        runeFightNum.text = runeInfo.cpi.ToString();
        runeBg.spriteName = runeInfo.icon_2.ToString();
        runeBg.MakePixelPerfect();
        runeIcon.spriteName = runeInfo.icon_1.ToString();
        runeIcon.MakePixelPerfect();
        runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(runeInfo.shape);

        // count comes from the rune data for this sysid and id and is compared below with the
        // material cost.
        int count = Data.worldwarrune.GetRuneCanUseCount(info.sysid, info.id);
        int con = 0;
        int size = Cache.WowRuneEvolutionList.Count;
        // Upgrade 0 has no current effect, so entry 1 is the next tier and its material_num is the
        // cost.
        if (info.upgrade == 0)
        {
            wow_rune_evolution evolutionInfo = Cache.WowRuneEvolutionList[1];
            currentEffTxt.text = Manager.Language.GetString("RuneDevItem.noEffectTxt");
            nextEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), evolutionInfo.effect);
            btnOpt.SetActive(true);
            MaxLevelTxt.gameObject.SetActive(false);
            con = evolutionInfo.material_num;
            devTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.DevTxt"), info.upgrade, info.upgrade + 1);
        }
        else
        {
            wow_rune_evolution curInfo = Cache.WowRuneEvolutionList[info.upgrade];
            currentEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), curInfo.effect);
            // When the upgrade equals the table count there is no next entry: the button hides,
            // the next effect repeats the current one, and the cost is that of the tier already
            // reached. With 10 entries, upgrade 10 shows 10 to Max.
            if (info.upgrade == size)
            {
                btnOpt.SetActive(false);
                MaxLevelTxt.gameObject.SetActive(true);
                MaxLevelTxt.text = Manager.Language.GetString("RuneDevItem.MaxLevelTxt");
                nextEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), curInfo.effect);
                con = curInfo.material_num;
                devTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.DevTxt"), info.upgrade, "Max");
            }
            else
            {
                btnOpt.SetActive(true);
                MaxLevelTxt.gameObject.SetActive(false);
                // Otherwise entry upgrade+1 is the next tier, so upgrade 3 reads entry 4 for its
                // effect and cost.
                wow_rune_evolution nextInfo = Cache.WowRuneEvolutionList[info.upgrade + 1];
                nextEffTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.allPro"), nextInfo.effect);
                con = nextInfo.material_num;
                devTxt.text = string.Format(Manager.Language.GetString("RuneDevItem.DevTxt"), info.upgrade, info.upgrade+1);
            }
        }
        // Argument {2} is an NGUI color code, green when count meets the cost and red otherwise,
        // closed by [-]; a cost of 5 with 3 owned gives 5/[FF0000]3[-].
        constTxt.text = string.Format("{0}/{2}{1}[-]", con, count, count >= con? "[64FF45]": "[FF0000]");
        // heroHash is read only for an equipped rune; otherwise the hero line's parent is hidden
        // and its text is left unchanged.
        if (info.heroid != 0)
        {
            HeroInfo temHeroInfo = (HeroInfo)Data.hero.heroHash[_info.heroid];
            runeHeroNameTxt.text = string.Format(Manager.Language.GetString("RuneListItem.isEquiping"), HeroConstants.getHeroName(temHeroInfo));
        }
        runeHeroNameTxt.gameObject.transform.parent.gameObject.SetActive(info.heroid != 0);
        // The enchant cap depends on the rune's quality, looked up in the enchant table.
        wow_rune_enchant enchantInfo = Cache.WowRuneEnchantList[runeInfo.quality];
        runeFumoValue.text = info.enchant + "/" + enchantInfo.enchant_num;
        runeEcmValueTxt.text = string.Format(Manager.Language.GetString("RunePanel.EcmTxt"), info.enchant, enchantInfo.enchant_num);
        runeUpValue.text = "+" + info.upgrade;
    }

   
}
