using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's items: the count of each by sysid.
/// </summary>
public class BagData : BaseData
{
    private readonly Dictionary<string, int> items = new Dictionary<string, int>();

    /// <summary>
    /// Reads {sysid: count}, replacing the counts it names.
    /// </summary>
    public void initData(JsonData data)
    {
        foreach (string sysid in data.Keys)
        {
            items[sysid] = (int)data[sysid];
        }
    }

    public int getItemCount(string sysid)
    {
        int count;
        return sysid != null && items.TryGetValue(sysid, out count) ? count : 0;
    }
}
