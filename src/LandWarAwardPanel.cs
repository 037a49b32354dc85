/*
 * Lists the rank rewards that apply today, marking the player's own rank. Each time the panel
 * opens it registers the rank reply and asks the server for it; the reply stores the rank, loads
 * land war data and rebuilds the list.
 */
using LitJson;
using UnityEngine;

public class LandWarAwardPanel : BaseMonoBehaviour { 
	public GameObject closeBtn;
	public LandWarAwardScrollView scrollView;
    int rank;
	UILabel tipTxt;
    public void Awake(){
        tipTxt = transform.Find("tipTxt").GetComponent<UILabel>();
        tipTxt.text = Manager.Language.GetString("LandWarAwardPanel.tipTxt");
		UIEventListener.Get(closeBtn).onClick = onClick;
	}
	
	public void onClick(GameObject go){
		this.gameObject.SetActive (false);
	}
	public void OnEnable() {
		Socket.addCallBack(CMD.UnionWar_roleranks , onRank);
		Socket.Send (CMD.UnionWar_roleranks);
	}
	public void OnDisable() {
		Socket.removeCallBack(CMD.UnionWar_roleranks , onRank);
	}

	void onRank(JsonData msg){
        // The rank is stored before show runs, because every added row compares its range against
        // it.
        rank = (int)msg["data"]["rank"];
        Data.landWar.initInfo(msg["data"]);
		show ();
	}
	
	void show(){
        scrollView.removeItems();
        // Entries 1 to Count are read, and only those whose day window contains the current server
        // day are listed.
        for (int i = 1; i <= Cache.UnionWarRankRewardList.Count; i++)
        {
            union_war_rank_reward item =Cache.UnionWarRankRewardList[i];
            if (item.start_day <= Data.role.server_day && Data.role.server_day <= item.end_day)
            {
				scrollView.addItem(item,rank);
            }
		}
		scrollView.Reposition ();
	}
	
}
