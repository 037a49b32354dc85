public class ActivityData : BaseData
{
}
