/// <summary>
/// A rune's details: name and level, power and enchantments.
/// </summary>
public class RuneMsgPanel : PopupPanel
{
    public UILabel nameTxt;
    public UILabel cpiTxt;
    public UILabel enchantTxt;

    /// <summary>
    /// Looks up the rune's static row by sysid. The name is colored by that row's quality and
    /// followed by "+" and the upgrade level. The enchant text shows info.enchant against the
    /// enchant_num allowed for the rune's quality.
    /// </summary>
    public virtual void show(WorldWarRuneData.RuneInfo info)
    {
        gameObject.SetActive(true);
        wow_rune_info runeInfo = Cache.WowRuneInfoList[info.sysid];
        nameTxt.text = ItemConstants.getColorNameByQuality(runeInfo.name, runeInfo.quality) + "  +" + info.upgrade;
        cpiTxt.text = runeInfo.cpi.ToString();
        enchantTxt.text = string.Format(Manager.Language.GetString("RunePanel.EcmTxt"), info.enchant, Cache.WowRuneEnchantList[runeInfo.quality].enchant_num);
    }
}
