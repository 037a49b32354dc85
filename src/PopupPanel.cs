using UnityEngine;

/// <summary>
/// A popup that its close button hides.
/// </summary>
public class PopupPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClose;
    }

    private void onClose(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
}
