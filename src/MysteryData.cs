/// <summary>
/// The mystery: whether its own guide is running.
/// </summary>
public class MysteryData : BaseData
{
    //神秘引导中
    public bool isGuide;
}
