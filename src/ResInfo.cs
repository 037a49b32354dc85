/*
 * Parses resource strings into key and count pairs and turns those pairs into item infos. The
 * single-value forms take the first entry and return null when there is none.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A resource and its count. Resource strings list "key:num" pairs separated by ';', as in
/// "coin:1000;pray_ticket:2".
/// </summary>
public class ResInfo
{
    public string key;
    public int num;

    public static List<ResInfo> str2list(string str)
    {
        List<ResInfo> list = new List<ResInfo>();
        // Null or empty input gives an empty list rather than null.
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        foreach (string pair in StringUtil.Split(str, ";"))
        {
            // Empty pieces, such as the one after a trailing ';', are skipped.
            if (pair.Length == 0)
            {
                continue;
            }
            string[] parts = StringUtil.Split(pair, ":");
            ResInfo info = new ResInfo();
            info.key = parts[0];
            // A pair without ':' counts as 0. A count that isn't a number makes Convert.ToInt32
            // throw.
            info.num = parts.Length > 1 ? Convert.ToInt32(parts[1]) : 0;
            list.Add(info);
        }
        return list;
    }

    public static ResInfo str2info(string str)
    {
        List<ResInfo> list = str2list(str);
        return list.Count > 0 ? list[0] : null;
    }

    public static List<ItemInfo> str2itemList(string str)
    {
        List<ItemInfo> items = new List<ItemInfo>();
        foreach (ResInfo info in str2list(str))
        {
            items.Add(ItemInfo.createItemInfoByBaseId(info.key, info.num));
        }
        return items;
    }

    public static ItemInfo str2item(string str)
    {
        List<ItemInfo> items = str2itemList(str);
        return items.Count > 0 ? items[0] : null;
    }
}
