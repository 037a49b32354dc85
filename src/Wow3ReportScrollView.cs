using UnityEngine;

/// <summary>
/// The battle report list, one Wow3ReportItem a report.
/// </summary>
public class Wow3ReportScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.ReportInfo info)
    {
        GameObject go = addChild(itemObject);
        go.GetComponent<Wow3ReportItem>().show(info);
        return go;
    }
}
