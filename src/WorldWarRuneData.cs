public class WorldWarRuneData : BaseData
{
}
