/// <summary>
/// One science tile: its name and level out of the top level.
/// </summary>
public class Wow3ScienceDetailItem : BaseMonoBehaviour
{
    //wow_city_science 的 id
    public int id;
    public UILabel nameTxt;
    public UILabel levelTxt;

    public void show()
    {
        wow_city_science config = Cache.WowCityScienceList[id];
        nameTxt.text = config.name;
        levelTxt.text = string.Format("{0}/{1}", Data.worldWar.scienceLevel(id), config.level_max);
    }
}
