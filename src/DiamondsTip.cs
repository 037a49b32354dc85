/// <summary>
/// The gem purchases whose confirmation the player may turn off.
/// </summary>
public enum DiamondsTip
{
    ActFestivalCalendarSign,
    ActGoldSignExchange,
    ActGoldSignSign,
    ActGoldSignWish,
    CatBuy,
    WorkShopHaveAcc,
    WorkShopNoAcc
}
