public class MysteryData : BaseData
{
}
