using System.Collections.Generic;

/// <summary>
/// A badge that several checks light: it shows while any of them flags it.
/// </summary>
public class MultiTipSign : BaseMonoBehaviour
{
    private readonly HashSet<int> flags = new HashSet<int>();

    /// <summary>
    /// Sets the flag of one check (by its number) and shows the badge if any is set.
    /// </summary>
    public void show(int type, bool flag)
    {
        if (flag)
        {
            flags.Add(type);
        }
        else
        {
            flags.Remove(type);
        }
        gameObject.SetActive(flags.Count > 0);
    }
}
