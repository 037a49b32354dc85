public class WorldWarData : BaseData
{
}
