using LitJson;
using UnityEngine;

/// <summary>
/// One day of the daily login rewards: its reward, and the claim button once it can be claimed.
/// </summary>
public class Wow3WonderItem : BaseMonoBehaviour
{
    public UILabel dayTxt;
    public ItemBox itemBox;
    public GameObject getBtn;
    public GameObject gotSign;

    private WorldWarData.LoginRewardInfo _info;

    void Awake()
    {
        UIEventListener.Get(getBtn).onClick = delegate (GameObject go)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            JsonData send = new JsonData();
            send["id"] = _info.id;
            Socket.Send(CMD.WorldWar_loginReward, send);
        };
    }

    public void show(WorldWarData.LoginRewardInfo info)
    {
        _info = info;
        dayTxt.text = string.Format(Manager.Language.GetString("Wow3WonderItem.dayTxt"), info.id);
        itemBox.show(ResInfo.str2item(info.reward), true);
        getBtn.SetActive(info.state == 1);
        gotSign.SetActive(info.state == 2);
    }
}
