/// <summary>
/// One cell of a LoopScrollView.
/// </summary>
public class LoopItemObject
{
    public UIWidget widget;
}
