using LitJson;
using UnityEngine;

/// <summary>
/// The guild tournament's rewards: the tiers by rank (UnionRace_getrewardlist) with the guild's own
/// marked, and the guild's reward to take (UnionRace_reward).
/// </summary>
public class KnightDuelAwardPanel : BaseMonoBehaviour
{
    public LandWarAwardScrollView scrollView;
    public GameObject getBtn;
    public UILabel getTxt;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(getBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
        getTxt.text = Manager.Language.GetString("BtnGeted");
    }

    void OnEnable()
    {
        Socket.addCallBack(CMD.UnionRace_getrewardlist, onList);
        Socket.addCallBack(CMD.UnionRace_reward, onReward);
        Socket.Send(CMD.UnionRace_getrewardlist);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.UnionRace_getrewardlist, onList);
        Socket.removeCallBack(CMD.UnionRace_reward, onReward);
    }

    /// <summary>
    /// {list: tiers, rank: the guild's rank, fetch: 0 nothing to take, 1 to take, 2 taken}.
    /// </summary>
    void onList(JsonData msg)
    {
        JsonData data = msg["data"];
        scrollView.showItems(Data.knightDuel.json2list<union_war_rank_reward>(data, "list"), (int)data["rank"]);
        showFetch((int)data["fetch"]);
    }

    void onReward(JsonData msg)
    {
        showFetch(2);
    }

    private void showFetch(int fetch)
    {
        getBtn.SetActive(fetch == 1);
        getTxt.gameObject.SetActive(fetch == 2);
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == getBtn)
        {
            Socket.Send(CMD.UnionRace_reward);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
