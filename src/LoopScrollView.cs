using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list of cells made from the item template, one for each data row; the caller's
/// onInit fills a cell from its row.
/// </summary>
public class LoopScrollView : DynamicScrollView
{
    public UIWidget itemPrefab;

    void Awake()
    {
        itemPrefab.gameObject.SetActive(false);
    }

    public void Init(List<LoopItemData> datas, Action<LoopItemObject, LoopItemData, int> onInit)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, itemPrefab.gameObject);
            go.SetActive(true);
            LoopItemObject item = new LoopItemObject();
            item.widget = go.GetComponent<UIWidget>();
            onInit(item, datas[i], i);
        }
    }
}
