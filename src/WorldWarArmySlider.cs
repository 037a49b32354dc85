/// <summary>
/// The soldier-count slider of the heal, leave, recruit and item rows: WorldWarbuyringSlider with
/// the name those rows use.
/// </summary>
public class WorldWarArmySlider : WorldWarbuyringSlider
{
}
