/*
 * Shows one selectable row in the rune breakdown list. show fills the name, the enchant count
 * against the cap for the rune's quality, the upgrade level and the icons from cache tables keyed
 * by sysid and quality. It then restores the yellow box from the rune's decSelect flag. A click
 * toggles the box, stores the new state on the rune and reports the id to the panel.
 */
using UnityEngine;

public class RuneDecItem : BaseMonoBehaviour {

    public WorldWarRuneData.RuneInfo _info;
    public UISprite runeBg;
    public UISprite runeIcon;
    public UILabel runeNameTxt;
    public UILabel runeFumoValue;
    public UILabel runeUpValue;
    public GameObject yellowBox;
    RuneDecPanel _panel;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = this.OnClicked;
    }

    void OnClicked(GameObject go)
    {
        // The flag is kept on the shared RuneInfo, so a recycled row shows the right state when
        // show runs for it again.
        yellowBox.SetActive(!yellowBox.activeSelf);
        _info.decSelect = yellowBox.activeSelf;
        _panel.setRune(_info.id,yellowBox.activeSelf);
    }

    public void show(WorldWarRuneData.RuneInfo info, RuneDecPanel panel)
    {
        gameObject.SetActive(true);
        _panel = panel;
        _info = info;
        wow_rune_info runeInfo = Cache.WowRuneInfoList[info.sysid ];
        runeNameTxt.text = ItemConstants.getColorNameByQuality(runeInfo.name, runeInfo.quality);
        wow_rune_enchant enchantInfo = Cache.WowRuneEnchantList[runeInfo.quality];
        runeFumoValue.text =string.Format("{0}/{1}", info.enchant, enchantInfo.enchant_num);
        runeUpValue.text =  "+" + info.upgrade;
        runeBg.spriteName = runeInfo.icon_2.ToString();
        runeBg.MakePixelPerfect();
        runeIcon.spriteName = runeInfo.icon_1.ToString();
        runeIcon.MakePixelPerfect();
        runeIcon.transform.localPosition = Data.worldwarrune.GetIconLocalPos(runeInfo.shape);
        yellowBox.SetActive(_info.decSelect);
    }
}
