/// <summary>
/// One row of a LoopScrollView's data.
/// </summary>
public class LoopItemData
{
}
