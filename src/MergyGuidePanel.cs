using UnityEngine;

/// <summary>
/// Where to get what is missing: a button for each menu that the guide names ("CallPanel,..."),
/// opening that menu's screen.
/// </summary>
public class MergyGuidePanel : PopupPanel
{
    public DynamicScrollView list;
    public GameObject itemObject;

    public void show(string guide)
    {
        gameObject.SetActive(true);
        list.removeItems();
        foreach (string menu in StringUtil.Split(guide, ","))
        {
            GameObject go = NGUITools.AddChild(list.grid.gameObject, itemObject);
            go.name = menu;
            go.transform.Find("txt").GetComponent<UILabel>().text = Manager.Language.GetString("Menu." + menu);
            UIEventListener.Get(go).onClick = onMenuClick;
        }
        list.Reposition();
    }

    private void onMenuClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        main.indexPanel.showPanelByMenu(go.name);
    }
}
