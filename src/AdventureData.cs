public class AdventureData : BaseData
{
}
