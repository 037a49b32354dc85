/*
 * Fills the item popup with the quality-coloured name followed by "+level", the power value, and
 * one line per property, major ones first. Each line is the localized prop name, then "+", then
 * the value.
 */
using System.Collections;

/// <summary>
/// An equipment item's details: name and level, power and props.
/// </summary>
public class EquipInfoPanel : PopupPanel
{
    public UILabel nameTxt;
    public UILabel cpiTxt;
    public UILabel propTxt;

    public void show(ItemInfo info)
    {
        gameObject.SetActive(true);
        nameTxt.text = ItemConstants.getColorNameByQuality(info) + " +" + info.level;
        cpiTxt.text = info.cpi.ToString();
        string props = string.Empty;
        foreach (Hashtable hash in new Hashtable[] { info.getMajorProps(), info.getMinorProps() })
        {
            foreach (DictionaryEntry prop in hash)
            {
                props += Manager.Language.GetString("Equip.prop." + prop.Key) + "+" + prop.Value + "\n";
            }
        }
        propTxt.text = props;
    }
}
