/// <summary>
/// The main menu of the Index stage.
/// </summary>
public class IndexPanel : BaseMonoBehaviour
{
    /// <summary>
    /// Binds the button's click to the callback, in place of any earlier one.
    /// </summary>
    public static void RegistUIButton(UnityEngine.GameObject go, UIEventListener.VoidDelegate callback)
    {
        UIEventListener.Get(go).onClick = callback;
    }
}
