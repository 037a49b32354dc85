using UnityEngine;

/// <summary>
/// The rune upgrade list: a row for each rune; the list keeps its place while a row's panel is
/// open.
/// </summary>
public class RuneDevPanel : BaseMonoBehaviour
{
    public DynamicScrollView list;
    public RuneDevItem itemObject;
    public RuneMsgPanel runeMsgPanel;
    public RuneDevSelPanel runeDevSelPanel;

    private Vector3 scrollPos;

    void Awake()
    {
        itemObject.runeMsgPanel = runeMsgPanel;
        itemObject.runeDevSelectPanel = runeDevSelPanel;
        itemObject.gameObject.SetActive(false);
    }

    public void show()
    {
        list.removeItems();
        foreach (WorldWarRuneData.RuneInfo info in Data.worldwarrune.runeList)
        {
            NGUITools.AddChild(list.grid.gameObject, itemObject.gameObject).GetComponent<RuneDevItem>().show(info, this);
        }
        list.Reposition();
        list.scroll.transform.localPosition = scrollPos;
    }

    /// <summary>
    /// Keeps the list's place, for the next show.
    /// </summary>
    public void setScrollBar()
    {
        scrollPos = list.scroll.transform.localPosition;
    }
}
