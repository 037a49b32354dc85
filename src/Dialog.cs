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
        Dialog dialog = open<Dialog>(title, text);
        dialog.okTxt.text = string.IsNullOrEmpty(okText) ? dialog.Manager.Language.GetString("BtnOk") : okText;
        dialog.cancelTxt.text = dialog.Manager.Language.GetString("BtnCancel");
        dialog.cancelBtn.SetActive(buttons != 1);
        dialog.callBack = callBack;
        return dialog;
    }

    /// <summary>
    /// Loads the dialog's panel under the UI Root with its title and text.
    /// </summary>
    protected static T open<T>(string title, string text) where T : Dialog
    {
        Transform root = GameObject.Find("UI Root").transform;
        T dialog = ToolKit.loadPrefab<T>("panles/" + typeof(T).Name, root, typeof(T).Name);
        dialog.titleTxt.text = title;
        dialog.descTxt.text = text;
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
        answer(go == okBtn);
    }

    protected virtual void answer(bool yes)
    {
        if (callBack != null)
        {
            callBack(yes);
        }
    }
}
