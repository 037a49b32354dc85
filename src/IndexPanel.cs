using UnityEngine;

/// <summary>
/// The main menu of the Index stage.
/// </summary>
public class IndexPanel : BaseMonoBehaviour
{
    //魔女活动入口
    public GameObject giftBtn11;
    public UIGrid giftGrid;
}
