public class BagData : BaseData
{
}
