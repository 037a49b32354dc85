using System;

/// <summary>
/// Confirms a gem purchase, with a box to stop asking; when the player already ticked it, the
/// purchase goes on at once.
/// </summary>
public class DiamondsDialog : Dialog
{
    public UIToggle tipToggle;

    private Action<bool, bool> diamondsCallBack;

    public static void show(string title, string text, bool noTip, Action<bool, bool> callBack)
    {
        if (noTip)
        {
            callBack(true, false);
            return;
        }
        DiamondsDialog dialog = open<DiamondsDialog>(title, text);
        dialog.tipToggle.value = false;
        dialog.diamondsCallBack = callBack;
    }

    protected override void answer(bool yes)
    {
        diamondsCallBack(yes, tipToggle.value);
    }

    /// <summary>
    /// As show, then runs closeCallBack once the purchase is answered.
    /// </summary>
    public static void show(string title, string text, bool noTip, Action<bool, bool> callBack, Action closeCallBack)
    {
        show(title, text, noTip, (ok, check) =>
        {
            callBack(ok, check);
            if (closeCallBack != null)
            {
                closeCallBack();
            }
        });
    }
}
