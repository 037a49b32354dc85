public class LandWarData : BaseData
{
}
