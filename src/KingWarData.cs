public class KingWarData : BaseData
{
}
