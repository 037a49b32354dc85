using UnityEngine;

/// <summary>
/// The main menu of the Index stage.
/// </summary>
public class IndexPanel : BaseMonoBehaviour
{
    //魔女活动入口
    public GameObject giftBtn11;
    public UIGrid giftGrid;

    /// <summary>
    /// Binds the button's click to the callback, in place of any earlier one.
    /// </summary>
    public static void RegistUIButton(UnityEngine.GameObject go, UIEventListener.VoidDelegate callback)
    {
        UIEventListener.Get(go).onClick = callback;
    }
}
