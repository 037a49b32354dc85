using System;
using LitJson;
using UnityEngine;

/// <summary>
/// The guild tournament's manual lineup: tap two of the fifteen places to swap who stands there,
/// then save the lineup (UnionRace_save).
/// </summary>
public class KnightDuelMemberPanel : BaseMonoBehaviour
{
    public GameObject saveBtn;
    public GameObject closeBtn;

    private KnightDuelData.MemberInfo[] lineup;
    private int selectPos;

    void Awake()
    {
        UIEventListener.Get(saveBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        for (int i = 1; i <= 15; i++)
        {
            UIEventListener.Get(slot(i).gameObject).onClick = onSlotClick;
        }
    }

    void OnEnable()
    {
        lineup = new KnightDuelData.MemberInfo[16];
        foreach (KnightDuelData.MemberInfo member in Data.knightDuel.memberList)
        {
            lineup[member.pos] = member;
        }
        selectPos = 0;
        showSlots();
    }

    private Transform slot(int pos)
    {
        return transform.Find("Grid/MemberBtn" + pos);
    }

    private void showSlots()
    {
        for (int i = 1; i <= 15; i++)
        {
            KnightDuelData.MemberInfo member = lineup[i];
            UILabel nameTxt = slot(i).Find("nameTxt").GetComponent<UILabel>();
            nameTxt.text = member == null ? Manager.Language.GetString("KnightDuelPanel.nameTxt") : HeroConstants.getHeroName(member.name, member.quality);
            slot(i).Find("selectSp").gameObject.SetActive(i == selectPos);
        }
    }

    /// <summary>
    /// The first tap picks a place, the second swaps the two places.
    /// </summary>
    private void onSlotClick(GameObject go)
    {
        int pos = Convert.ToInt32(go.name.Substring("MemberBtn".Length));
        if (selectPos == 0)
        {
            selectPos = pos;
        }
        else
        {
            KnightDuelData.MemberInfo member = lineup[pos];
            lineup[pos] = lineup[selectPos];
            lineup[selectPos] = member;
            selectPos = 0;
        }
        showSlots();
    }

    /// <summary>
    /// Saving sends the uid at each place 1 to 15, empty for an empty place.
    /// </summary>
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == saveBtn)
        {
            JsonData list = new JsonData();
            list.SetJsonType(JsonType.Array);
            for (int i = 1; i <= 15; i++)
            {
                list.Add(lineup[i] == null ? string.Empty : lineup[i].uid);
            }
            JsonData req = new JsonData();
            req["list"] = list;
            Socket.Send(CMD.UnionRace_save, req);
        }
        gameObject.SetActive(false);
    }
}
