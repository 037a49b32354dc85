/*
 * Lets the player hand reserve soldiers to up to five heroes of the troop that armyPanel shows,
 * then sends the hand-out to the server. Awake picks up five rows and wires both buttons to
 * onClick. show registers onConscript, zeroes every row, fills each row from armyPanel.upInfoList
 * and totals the rows into costPrepare for the label. Pressing OK sends one heroid:num pair per
 * row that has soldiers. onConscript writes the server's answer into the reserve count and the
 * troop's heroes, then returns to armyPanel. OnDisable drops the callback, so answers are handled
 * only while the panel is open.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

/// <summary>
/// Hands reserve soldiers to the troop's conscripting heroes: each row's slider takes soldiers from
/// the reserve, and the soldiers cut the hero's conscription short.
/// </summary>
public class Wow3RecruitAccPanel : BaseMonoBehaviour
{
    public List<Wow3RecruitAccItem> itemList;
    //已分配的预备兵
    public int costPrepare;
    public UILabel prepareTxt;
    public int nowTime;
    public Wow3ArmyPanel armyPanel;
    public GameObject okBtn;
    public GameObject closeBtn;

    void Awake()
    {
        itemList = new List<Wow3RecruitAccItem>();
        // The rows are found by the names item1 to item5; if one is missing, Find gives null and
        // the GetComponent call throws.
        for (int i = 1; i <= 5; i++)
        {
            itemList.Add(transform.Find("Grid/item" + i).GetComponent<Wow3RecruitAccItem>());
        }
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_conscript, onConscript);
        }
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
            return;
        }
        // Rows with num 0 are left out; for example, rows of heroes 11 and 12 with nums 3 and 0
        // give "11:3", and a second row with soldiers would add ";12:n".
        string list = string.Join(";", itemList.Where(item => item.num != 0).Select(item => item._troInfo.heroid + ":" + item.num));
        // An empty list means no row has soldiers, so a tip is shown and nothing is sent.
        if (list.Length == 0)
        {
            Tip.show(Manager.Language.GetString("Wow3RecruitPanel.recruitBtn.2"), 20);
            return;
        }
        JsonData data = new JsonData();
        data["troopid"] = armyPanel._info.id;
        data["list"] = list;
        data["reserve"] = 1;
        Socket.Send(CMD.WorldWar_conscript, data);
    }

    /// <summary>
    /// The reserve left, and each hero's soldiers and conscription after the hand-out.
    /// </summary>
    void onConscript(JsonData msg)
    {
        Data.worldWar.initConscriptBack(msg["data"]);
        // con.rnum is the reserve count that show prints as the denominator, so copying the
        // answer's count here keeps the next opening in step.
        Data.worldWar.con.rnum = Data.worldWar.conBack.rnum;
        foreach (WorldWarData.ConscriptDetail con in Data.worldWar.conBack.conList)
        {
            // Every hero id in the answer must be in troop.heroList as a NewTroopHeroInfo; any
            // other id makes this loop throw.
            WorldWarData.NewTroopHeroInfo info = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[con.heroid];
            info.num = con.num;
            info.conscript = con.conscript;
            info.expire = con.expire;
        }
        // armyPanel is refreshed from the updated heroes before it is shown again.
        armyPanel.checkTroopInfo();
        gameObject.SetActive(false);
        armyPanel.showPanel();
    }

    /// <summary>
    /// Shows the troop of armyPanel; the hand-out is answered here until the screen closes.
    /// </summary>
    public void show()
    {
        Socket.addCallBack(CMD.WorldWar_conscript, onConscript);
        gameObject.SetActive(true);
        nowTime = Data.role.local_time;
        costPrepare = 0;
        // Every row is zeroed before any row is shown, so the total counts only what the rows'
        // show sets now and nothing from an earlier opening.
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].num = 0;
        }
        for (int i = 0; i < itemList.Count; i++)
        {
            // armyPanel.upInfoList needs at least one entry per row (five).
            itemList[i].show(armyPanel.upInfoList[i]);
        }
        costPrepare = itemList.Sum(item => item.num);
        prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitAccPanel.prepareTxt"), costPrepare, Data.worldWar.con.rnum);
    }
}
