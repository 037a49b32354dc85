using UnityEngine;

/// <summary>
/// The king war's ranking rewards of a bracket type, from Data.kingwar.landres.
/// </summary>
public class KnightWarDuelRewardPanel : BaseMonoBehaviour
{
    public LandWarAwardScrollView scrollView;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }

    public void show(int type)
    {
        gameObject.SetActive(true);
        scrollView.showItems(Data.kingwar.json2list<union_war_rank_reward>(Data.kingwar.landres, type.ToString()), 0);
    }
}
