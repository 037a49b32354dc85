using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One config table: its rows by key. A missing key gives null.
/// </summary>
public class CacheWrap<T> : IEnumerable<T> where T : class
{
    private readonly Dictionary<string, T> rows = new Dictionary<string, T>();

    public T this[object key]
    {
        get
        {
            T row;
            return key != null && rows.TryGetValue(key.ToString(), out row) ? row : null;
        }
        set { rows[key.ToString()] = value; }
    }

    public int Count
    {
        get { return rows.Count; }
    }

    public ICollection<string> Keys
    {
        get { return rows.Keys; }
    }

    public ICollection<T> Values
    {
        get { return rows.Values; }
    }

    public bool ContainsKey(object key)
    {
        return rows.ContainsKey(key.ToString());
    }

    public IEnumerator<T> GetEnumerator()
    {
        return rows.Values.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// The rows by key, for the code that reads a table as a Hashtable.
    /// </summary>
    public static implicit operator Hashtable(CacheWrap<T> wrap)
    {
        if (wrap == null)
        {
            return null;
        }
        Hashtable table = new Hashtable();
        foreach (KeyValuePair<string, T> row in wrap.rows)
        {
            table[row.Key] = row.Value;
        }
        return table;
    }
}
