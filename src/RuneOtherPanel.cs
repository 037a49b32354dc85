/// <summary>
/// The filter of the rune breakdown list: quality, shape and suit, each "0" for all; a change
/// lists the runes that match.
/// </summary>
public class RuneOtherPanel : BaseMonoBehaviour
{
    public RuneDecPanel panel;
    public UIPopupList quality;
    public UIPopupList shape;
    public UIPopupList suit;

    void Awake()
    {
        foreach (UIPopupList list in filters())
        {
            list.value = "0";
            EventDelegate.Add(list.onChange, onChange);
        }
    }

    private UIPopupList[] filters()
    {
        return new UIPopupList[] { quality, shape, suit };
    }

    private void onChange()
    {
        panel.SelectRuneList(int.Parse(quality.value), int.Parse(shape.value), int.Parse(suit.value));
    }

    /// <summary>
    /// Sets the first count filters back to all.
    /// </summary>
    public void Reset(int count)
    {
        UIPopupList[] lists = filters();
        for (int i = 0; i < count && i < lists.Length; i++)
        {
            lists[i].value = "0";
        }
    }
}
