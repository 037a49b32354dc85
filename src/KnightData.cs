public class KnightData : BaseData
{
}
