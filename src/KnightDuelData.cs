public class KnightDuelData : BaseData
{
}
