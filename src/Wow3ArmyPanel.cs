using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The army (barracks) screen of one troop: its five hero slots, the list of the other heroes to
/// drag in, and the buttons to conscript and to hand out reserve soldiers.
/// </summary>
public class Wow3ArmyPanel : BaseMonoBehaviour
{
    public Wow3MainPanel mainPanel;
    public Wow3RecTipPanel tipPanel;
    public Wow3ArmyScrollView scrollView;
    public GameObject closeBtn;
    public GameObject recruitBtn;
    public GameObject accBtn;
    public UILabel troopTxt;
    public UILabel prepareTxt;

    public WorldWarData.NewTroopInfo _info;
    //上阵操作：1 部队内对调 2 候选换上 3 部队换下到候选 4 候选补空位 5 下阵
    public int setType;
    //被拖武将原来的位置（部队位置或候选序号）
    public int setOldPos;
    //部队的五个位置，heroid 0 为空位
    public List<WorldWarData.NewTroopHeroInfo> upInfoList;
    //不在本部队的武将
    public List<WorldWarData.NewTroopHeroInfo> downInfoList;

    private List<Wow3ArmyItem> upItems;

    void Awake()
    {
        upItems = new List<Wow3ArmyItem>();
        for (int i = 1; i <= 5; i++)
        {
            upItems.Add(transform.Find("upGrid/item" + i).GetComponent<Wow3ArmyItem>());
        }
        tipPanel.gameObject.SetActive(false);
        TransformUtils.setText(recruitBtn.transform, "Label", Manager.Language.GetString("Wow3RecruitPanel.recruitTxt"));
        TransformUtils.setText(accBtn.transform, "Label", Manager.Language.GetString("Wow3ArmyPanel.accTxt"));
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(recruitBtn).onClick = onClick;
        UIEventListener.Get(accBtn).onClick = onClick;
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_sethero, onSetHero);
        }
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
            if (mainPanel.showArmy)
            {
                main.hideWow3MainPanel();
            }
            else
            {
                mainPanel.show();
            }
        }
        else if (go == recruitBtn)
        {
            mainPanel.showRecruitPanel();
            // The barracks' recruit screen has no fortress.
            mainPanel.recruitPanel.fortPanel = null;
        }
        else if (go == accBtn)
        {
            mainPanel.showRecruitAccPanel();
        }
    }

    /// <summary>
    /// Shows the troop _info; the moves are taken from here until the screen closes.
    /// </summary>
    public void show()
    {
        Socket.addCallBack(CMD.WorldWar_sethero, onSetHero);
        // The troop's heroes by their pos, the others in the list by id.
        upInfoList = new List<WorldWarData.NewTroopHeroInfo>();
        for (int i = 0; i < 5; i++)
        {
            upInfoList.Add(new WorldWarData.NewTroopHeroInfo());
        }
        downInfoList = new List<WorldWarData.NewTroopHeroInfo>();
        foreach (WorldWarData.NewTroopHeroInfo hero in Data.worldWar.troop.heroList.Values)
        {
            if (hero.troopid == _info.id && hero.pos > 0)
            {
                upInfoList[hero.pos - 1] = hero;
            }
            else
            {
                downInfoList.Add(hero);
            }
        }
        downInfoList.Sort((a, b) => a.heroid.CompareTo(b.heroid));
        showPanel();
    }

    public void showPanel()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < upItems.Count; i++)
        {
            upItems[i].pos = i + 1;
            upItems[i].isLock = i >= _info.posmax;
            upItems[i].show(upInfoList[i]);
        }
        scrollView.removeItems();
        for (int i = 0; i < downInfoList.Count; i++)
        {
            scrollView.addItem(downInfoList[i], i + 1);
        }
        scrollView.Reposition();
        troopTxt.text = string.Format("{0} {1}/{2}", Manager.Language.GetString("Wow3ArmyPanel.troopsTxt"), _info.num, _info.max);
        prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitPanel.prepareTxt"), Data.worldWar.con.rnum);
    }

    /// <summary>
    /// Sums the troop's soldiers from its heroes; the hero in the first slot leads it, and it is
    /// conscripting while one of them is.
    /// </summary>
    public void checkTroopInfo()
    {
        _info.num = 0;
        _info.max = 0;
        bool conscripting = false;
        foreach (WorldWarData.NewTroopHeroInfo hero in upInfoList)
        {
            _info.num += hero.num;
            _info.max += hero.max;
            conscripting |= hero.conscript != 0;
        }
        _info.leader = upInfoList[0].heroid;
        if (conscripting)
        {
            _info.state = 1;
        }
        else if (_info.state == 1)
        {
            _info.state = 0;
        }
    }

    /// <summary>
    /// The server took the move {pos, heroid}: the hero goes to the slot, and the one it displaces
    /// goes where the dragged hero was (setType, setOldPos); heroid 0 empties the slot.
    /// </summary>
    void onSetHero(JsonData msg)
    {
        int pos = (int)msg["data"]["pos"];
        int heroid = (int)msg["data"]["heroid"];
        WorldWarData.NewTroopHeroInfo old = upInfoList[pos - 1];
        WorldWarData.NewTroopHeroInfo moved = heroid == 0 ? new WorldWarData.NewTroopHeroInfo() : (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[heroid];
        if (setType == 1)
        {
            upInfoList[setOldPos - 1] = old;
            old.pos = setOldPos;
        }
        else if (setType == 5)
        {
            old.troopid = 0;
            old.pos = 0;
            downInfoList.Add(old);
        }
        else if (old.heroid != 0)
        {
            old.troopid = moved.troopid;
            old.pos = moved.pos;
            downInfoList[setOldPos - 1] = old;
        }
        else
        {
            downInfoList.RemoveAt(setOldPos - 1);
        }
        moved.troopid = _info.id;
        moved.pos = pos;
        upInfoList[pos - 1] = moved;
        checkTroopInfo();
        showPanel();
    }
}
