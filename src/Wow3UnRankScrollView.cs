/*
 * addItem clones itemObject into the list, fills its labels from one alliance's rank info and
 * looks up the city name by info.city. It shows yellowBox only for the alliance whose name matches
 * myName.
 */
using UnityEngine;

/// <summary>
/// The alliance ranking list; the player's own alliance is framed.
/// </summary>
public class Wow3UnRankScrollView : DynamicScrollView
{
    public GameObject itemObject;

    public GameObject addItem(WorldWarData.AllianceRankInfo info, string myName)
    {
        GameObject go = addChild(itemObject);
        Transform t = go.transform;
        TransformUtils.setText(t, "rankTxt", info.rank);
        TransformUtils.setText(t, "heroNameTxt", info.name);
        TransformUtils.setText(t, "levelTxt", info.level);
        TransformUtils.setText(t, "memberTxt", info.num);
        TransformUtils.setText(t, "theTxt", Cache.WowCityMapList[info.city].name);
        TransformUtils.setText(t, "powerTxt", info.power);
        // The match is made by the exact name string.
        t.Find("yellowBox").gameObject.SetActive(info.name == myName);
        return go;
    }
}
