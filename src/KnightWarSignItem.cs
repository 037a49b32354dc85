using LitJson;
using UnityEngine;

/// <summary>
/// An area of the king war sign-up: its division and name, and the button that signs the guild
/// up for it (KingWar_apply).
/// </summary>
public class KnightWarSignItem : BaseMonoBehaviour
{
    public UISprite icon;
    public UILabel nameTxt;
    public GameObject signBtn;

    private KingWarData.AreaInfo _info;

    void Awake()
    {
        UIEventListener.Get(signBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        JsonData req = new JsonData();
        req["areaid"] = _info.areaid;
        Socket.Send(CMD.KingWar_apply, req);
    }

    public void show(KingWarData.AreaInfo info)
    {
        _info = info;
        gameObject.SetActive(true);
        icon.spriteName = string.Format("Division{0}", info.areaid);
        nameTxt.text = info.name;
    }
}
