using System;
using UnityEngine;

/// <summary>
/// A modal message with a confirm and a cancel button; the answer goes to the callback.
/// </summary>
public class Dialog : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel descTxt;
    public GameObject okBtn;
    public GameObject cancelBtn;
    public UILabel okTxt;
    public UILabel cancelTxt;

    private Action<bool> callBack;

    public static Dialog show(string title, string text, Action<bool> callBack)
    {
        return show(title, text, callBack, 2, null);
    }

    public static Dialog show(string title, string text, Action<bool> callBack, int buttons)
    {
        return show(title, text, callBack, buttons, null);
    }

    /// <summary>
    /// buttons is 1 for a confirm button alone, 2 for confirm and cancel; okText renames confirm.
    /// </summary>
    public static Dialog show(string title, string text, Action<bool> callBack, int buttons, string okText)
    {
        Transform root = GameObject.Find("UI Root").transform;
        Dialog dialog = ToolKit.loadPrefab<Dialog>("panles/Dialog", root, "Dialog");
        dialog.titleTxt.text = title;
        dialog.descTxt.text = text;
        dialog.okTxt.text = string.IsNullOrEmpty(okText) ? dialog.Manager.Language.GetString("BtnOk") : okText;
        dialog.cancelTxt.text = dialog.Manager.Language.GetString("BtnCancel");
        dialog.cancelBtn.SetActive(buttons != 1);
        dialog.callBack = callBack;
        return dialog;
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
        if (callBack != null)
        {
            callBack(go == okBtn);
        }
    }
}
