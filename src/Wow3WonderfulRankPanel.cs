using LitJson;
using UnityEngine;

/// <summary>
/// One target list of the targets hub: the ranking of its type and the player's own rank.
/// </summary>
public class Wow3WonderfulRankPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel myRankTxt;
    public DynamicScrollView scrollView;
    public GameObject itemObject;

    /// <summary>
    /// The reply to WorldWar_getTargetList: {type, rank, list: [{rank, name, score}]}.
    /// </summary>
    public void show(JsonData msg)
    {
        JsonData data = msg["data"];
        gameObject.SetActive(true);
        titleTxt.text = Manager.Language.GetString("Wow3WonderfulRankPanel.titleTxt." + data["type"]);
        int rank = (int)data["rank"];
        myRankTxt.text = rank == 0 ? Manager.Language.GetString("Wow3RankingPanel.rankTxt") : string.Format(Manager.Language.GetString("Wow3WonderfulRankPanel.myRankTxt"), rank);
        scrollView.removeItems();
        for (int i = 0; i < data["list"].Count; i++)
        {
            JsonData row = data["list"][i];
            Transform t = scrollView.addChild(itemObject).transform;
            TransformUtils.setText(t, "rankTxt", row["rank"]);
            TransformUtils.setText(t, "nameTxt", row["name"]);
            TransformUtils.setText(t, "scoreTxt", row["score"]);
        }
        scrollView.Reposition();
    }
}
