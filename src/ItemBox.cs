/*
 * Shows one item in a cell. The icon comes from its sysid. The frame and the coloured name come
 * from its table row when one exists; otherwise the item's own quality and the bare sysid are
 * used. The count label can be hidden.
 */
using UnityEngine;

/// <summary>
/// An item's cell: icon, quality frame, name and count.
/// </summary>
public class ItemBox : BaseMonoBehaviour
{
    public UISprite icon;
    public UISprite box;
    public UILabel nameTxt;
    public UILabel countTxt;

    private ItemInfo _info;

    public ItemInfo info
    {
        get { return _info; }
    }

    public void show(ItemInfo info, bool showCount)
    {
        _info = info;
        gameObject.SetActive(true);
        icon.spriteName = info.sysid;
        item_info baseInfo = info.baseInfo;
        box.spriteName = ItemConstants.getBoxNameByQuality(baseInfo == null ? info.quality : baseInfo.quality);
        nameTxt.text = baseInfo == null ? info.sysid : ItemConstants.getColorNameByQuality(info);
        countTxt.text = info.num.ToString();
        countTxt.gameObject.SetActive(showCount);
    }

    public void show(ItemInfo info)
    {
        show(info, true);
    }
}
