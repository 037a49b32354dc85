/*
 * Confirms playing a card. show keeps the contestant and type and fills the text with the
 * contestant's name and the tips of the first card in the race hand. OK sends that card's id with
 * the type and uid, and either button closes the panel.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Asks before the first card of the hand is played on a contestant, then plays it (KingWar_card).
/// </summary>
public class KnightWarCardOKPanel : BaseMonoBehaviour
{
    public UILabel descTxt;
    public GameObject okBtn;
    public GameObject cancelBtn;

    private KingWarData.RaceMemberInfo target;
    private int type;

    void Awake()
    {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
    }

    public void show(KingWarData.RaceMemberInfo info, int type)
    {
        gameObject.SetActive(true);
        target = info;
        this.type = type;
        // The hand must not be empty; card ids are the keys of the kingwar_card table.
        kingwar_card card = Cache.KingwarCardList[Data.kingwar.race.cardList[0]];
        descTxt.text = string.Format(Manager.Language.GetString("KnightWarCardOKPanel.descTxt"), info.role_name, card.tips_des);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn)
        {
            JsonData req = new JsonData();
            req["type"] = type;
            req["uid"] = target.uid;
            // The card id is read again when sending, so it is whatever card is first in the hand
            // at that moment.
            req["cardid"] = Data.kingwar.race.cardList[0];
            Socket.Send(CMD.KingWar_card, req);
        }
        gameObject.SetActive(false);
    }
}
