/// <summary>
/// One of the player's heroes; id is its row in hero_info, pid its own id.
/// </summary>
public class HeroInfo
{
    public int pid;
    public int id;
    public string name;
    public string mod;
    public int quality;
    public int level;
    public int exp;
    public int cpi;
    public int upgrade_level;
    public int wake_level;
    public int wake_id;
    public int star_step;
    public int pos;
    //主角
    public int master;

    public hero_info baseInfo
    {
        get { return CacheData.Instance.HeroList[id]; }
    }

    /// <summary>
    /// The awakening level shown on the hero's star.
    /// </summary>
    public int getWakeLevel()
    {
        return wake_level;
    }
}
