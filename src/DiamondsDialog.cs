using System;
using UnityEngine;

/// <summary>
/// Confirms a gem purchase, with a box to stop asking; when the player already ticked it, the
/// purchase goes on at once.
/// </summary>
public class DiamondsDialog : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel descTxt;
    public GameObject okBtn;
    public GameObject cancelBtn;
    public UIToggle tipToggle;

    private Action<bool, bool> callBack;

    public static void show(string title, string text, bool noTip, Action<bool, bool> callBack)
    {
        if (noTip)
        {
            callBack(true, false);
            return;
        }
        Transform root = GameObject.Find("UI Root").transform;
        DiamondsDialog dialog = ToolKit.loadPrefab<DiamondsDialog>("panles/DiamondsDialog", root, "DiamondsDialog");
        dialog.titleTxt.text = title;
        dialog.descTxt.text = text;
        dialog.tipToggle.value = false;
        dialog.callBack = callBack;
    }

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        Destroy(gameObject);
        callBack(go == okBtn, tipToggle.value);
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
