using System.Collections;
using LitJson;

/// <summary>
/// The player's heroes.
/// </summary>
public class HeroData : BaseData
{
    //HeroInfo
    public ArrayList heroList = new ArrayList();
    //pid -> HeroInfo
    public Hashtable heroHash = new Hashtable();
    public HeroInfo master;

    public HeroInfo getHeroInfo(int pid)
    {
        return heroHash[pid] as HeroInfo;
    }
}
