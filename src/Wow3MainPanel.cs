/*
 * Hosts the world-war science and army screens and loads their sub-panels from prefabs on first
 * use. With showArmy set, show requests troop data. OnTroop stores it and requests conscription
 * info for troop 1, and onConscriptInfo stores that and opens the army panel, so the army view
 * appears only after both replies. Without showArmy, show just activates the science view. On
 * disable, it counts the heroes assigned to each troop and tells the world-war panel's army tip
 * whether any troop is not full.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class Wow3MainPanel : BaseMonoBehaviour
{
    public GameObject returnBtn;
	public Wow3SciencePanel sciencePanel;
	public Wow3ScienceMissionPanel missionPanel;
    public Wow3SciencePopupPanel popupPanel;
    public Wow3ScienceAllpopupPanel popupAllPanel;

    public Wow3ArmyPanel armyPanel;

    public Wow3RecruitPanel recruitPanel;
    public Wow3RecruitAccPanel recruitAccPanel;

    UILabel titleTxt;
    UILabel ReturnTxt;

    /// <summary>
    /// Read in OnEnable, OnDisable and show. It must hold the same value on enable and disable so
    /// that the handlers removed are the ones that were added.
    /// </summary>
    public bool showArmy = false;

    void Awake()
    {
		titleTxt = transform.Find("BG/titleTxt").GetComponent<UILabel>();
		ReturnTxt = transform.Find("ReturnBtn/ReturnTxt").GetComponent<UILabel>();

		titleTxt.text = Manager.Language.GetString("Wow3MainPanel.titleTxt");
        ReturnTxt.text = Manager.Language.GetString("Wow3MainPanel.ReturnTxt");


        UIEventListener.Get(this.returnBtn).onClick = this.onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == this.returnBtn)
        {
            main.hideWow3MainPanel();
        }
    }

    void OnEnable()
    {
        // The troop replies reach this panel only if it is enabled while showArmy is true.
        if (Socket && showArmy)
        {
            Socket.addCallBack(CMD.WorldWar_troop, OnTroop);
            Socket.addCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
        }
    }

    void OnDisable()
    {
        if (Socket && showArmy)
        {
            Socket.removeCallBack(CMD.WorldWar_troop, OnTroop);
            Socket.removeCallBack(CMD.WorldWar_conscriptinfo, onConscriptInfo);
        }

        bool _empty = false;
        System.Collections.IDictionaryEnumerator _enumerator = Data.worldWar.troop.heroList.GetEnumerator();
        // Heroes are counted per troop id 1 to 4, stored at indexes 0 to 3. A troopid of 0 means
        // the hero is unassigned and is skipped.
        int[] troopHeroNum = new int[4];
        while (_enumerator.MoveNext())
        {
            WorldWarData.NewTroopHeroInfo hero = (WorldWarData.NewTroopHeroInfo)_enumerator.Value;
            if (hero.troopid != 0)
            {
                troopHeroNum[hero.troopid - 1]++;
            }
        }

        for (int i = 0; i < Data.worldWar.troop.troopList.Count; i++)
        {
            WorldWarData.NewTroopInfo _info = Data.worldWar.troop.troopList[i];
            // For example, troop 2 with posmax 3 and two assigned heroes does not match, so _empty
            // becomes true and the loop stops at that first troop.
            if (troopHeroNum[_info.id - 1] != _info.posmax)
            {
                _empty = true;
                break;
            }

        }
        main._worldWarPanel.armyTip.show(1, _empty);
    }



    void OnTroop(JsonData msg)
    {
        if (showArmy)
        {
            Data.worldWar.initNewTroopMain(msg["data"]);
            JsonData send = new JsonData();
            // After troop data arrives, conscription info is always requested for troop 1.
            send["troopid"] = 1;
            Socket.Send(CMD.WorldWar_conscriptinfo, send);

        }
    }

    void onConscriptInfo(JsonData msg)
    {
        if (showArmy)
        {
            Data.worldWar.initConscriptInfo(msg["data"]);
            // The army panel opens only once both the troop and conscription data are stored.
            showArmyPanel();
        }
    }

    public void show()
    {
        if (showArmy)
        {
            missionPanel.Awake();
            // The troop request is sent without a payload.
            Socket.Send(CMD.WorldWar_troop, null);
        }
        else
        {
            gameObject.SetActive(true);
            sciencePanel.gameObject.SetActive(true);
        }
    }

    public void showArmyPanel()
    {
        sciencePanel.gameObject.SetActive(false);
        if (armyPanel == null)
        {
            // Each sub-panel is created once on first use, kept in its field, and reused on later
            // calls.
            armyPanel = ToolKit.loadPrefab<Wow3ArmyPanel>("panles/Wow3ArmyPanel", this.transform, "Wow3ArmyPanel");
        }
        armyPanel.mainPanel = this;
        // The shown troop is found by using the conscription troopid minus 1 as the index, so
        // troopList must be ordered by id starting at 1.
        armyPanel._info = Data.worldWar.troop.troopList[Data.worldWar.con.troopid - 1];
        armyPanel.show();
    }

    public void showPopupPanel(Vector3 vec)
    {
        if (popupPanel == null)
        {
            // The popups are parented under the science panel, while the recruit panels go under
            // this panel and the army panel.
            popupPanel = ToolKit.loadPrefab<Wow3SciencePopupPanel>("panles/Wow3SciencePopupPanel", sciencePanel.transform, "Wow3SciencePopupPanel");
        }
        popupPanel.showMovie(vec);

    }
    public void showPopupAllPanel(int id, Vector3 vec)
    {
        if (popupAllPanel == null)
        {
            popupAllPanel = ToolKit.loadPrefab<Wow3ScienceAllpopupPanel>("panles/Wow3ScienceAllpopupPanel", sciencePanel.transform, "Wow3ScienceAllpopupPanel");
        }
        popupAllPanel.showMovie(id, vec);
    }

    public void showRecruitPanel()
    {
        if (recruitPanel == null)
        {
            recruitPanel = ToolKit.loadPrefab<Wow3RecruitPanel>("panles/Wow3RecruitPanel", this.transform, "Wow3RecruitPanel");
        }
        recruitPanel.armyPanel = armyPanel;
        recruitPanel.show();
    }

    public void showRecruitAccPanel()
    {
        if (recruitAccPanel == null)
        {
            // The acceleration panel is parented under armyPanel, so showArmyPanel must have run
            // first.
            recruitAccPanel = ToolKit.loadPrefab<Wow3RecruitAccPanel>("panles/Wow3RecruitAccPanel", armyPanel.transform, "Wow3RecruitAccPanel");
        }
        recruitAccPanel.armyPanel = armyPanel;
        recruitAccPanel.show();
    }
	
	public void showMissonPanel()
	{
		// The mission panel receives this panel as its owner before it is shown.
		missionPanel.mainPanel = this;
		missionPanel.show();
	}

}
