using UnityEngine;
using LitJson;

/// <summary>
/// Buys one more attempt at a magic-girl tier, up to 100 a tier; from names the fight or raid
/// that the attempt is for ("kind:level"), empty when bought from a plus button.
/// </summary>
public class MagicGirlBuyPanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public GameObject okBtn;
    public GameObject cancelBtn;
    private int _level;
    private string _from;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
    }

    public void show(int buyCount, int level)
    {
        show(buyCount, level, string.Empty);
    }

    public void show(int buyCount, int level, string from)
    {
        _level = level;
        _from = from;
        gameObject.SetActive(true);
        descTxt.text = string.Format(Manager.Language.GetString("MagicGirlBuyPanel.descTxt"), level, buyCount);
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
        if (go == okBtn)
        {
            JsonData data = new JsonData();
            data["level"] = _level;
            data["from"] = _from;
            Socket.Send(CMD.ActMagicalGirl_buy, data);
        }
    }
}
