public class HeroData : BaseData
{
}
