/*
 * Turns dropping one formation hero card onto another into a placement request or a local swap. A
 * card with pos set sits in a troop slot, while pos 0 marks a candidate addressed by its 1-based
 * downPos. Before each request the formation is given setType and setOldPos, which record the kind
 * of move and the slot it came from, and the request is then sent with WorldWar_sethero. Every
 * drop ends with the dragged card snapped back to the parent it had at Awake.
 */
using UnityEngine;
using LitJson;

public class Wow3ArmyDragItem : UIDragDropItem {
    /// <summary>
    /// The parent recorded in Awake; showReturn puts the card back under it after every drag.
    /// </summary>
    private Transform initParent;

    public Wow3ArmyItem self;
    public Wow3ArmyScrollView scroll;
    public Wow3ArmyPanel formation;

    public void Awake() {
        base.Awake();
        initParent = transform.parent;
    }
    protected override void OnDragStart() {
        // A card with a nonzero conscript cannot be dragged: it snaps back with a tip, and the
        // base drag never starts.
        if (self._info.conscript != 0) {
            showReturn();
            self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.1"), 20);
            return;
        }
        base.OnDragStart();
    }
    protected override void OnDragDropRelease(GameObject go)
    {

        base.OnDragDropRelease(go);
        // A release over nothing skips all the cases below, and the final showReturn still runs.
        if (go != null)
        {
            if (go.name == "DragContainer")
            {
                Wow3ArmyItem target = go.GetComponentInParent<Wow3ArmyItem>();
                // Both cards are put back before any check, so a refused drop leaves them where
                // they were.
                target.dragItem.showReturn();
                showReturn();

				if(go.GetComponent<UIDragScrollView>() != null)
				{
					go.GetComponent<UIDragScrollView>().enabled = true;
				}
				if(GetComponent<UIDragScrollView>() != null)
				{
					GetComponent<UIDragScrollView>().enabled = true;
				}
				
				// The checks run in this order, and the first match shows a tip and stops: the
				// target's conscript, its lock, formation state 2, formation state 3, then a
				// nonzero place.
				if (target._info.conscript != 0) {
                    target.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.2"), 20);
                    return;
                } else if (target.isLock) {
                    target.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.3"), 20);
                    return;
                } else if (formation._info.state == 2) {
                    self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.4"), 20);
                    return;
                } else if (formation._info.state == 3) {
                    self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.5"), 20);
                    return;
                } else if (formation._info.place != 0) {
                    self.Tip.show(self.Manager.Language.GetString("Wow3ArmyDragItem.tip.6"), 20);
                    return;
                }

                JsonData data = new JsonData();
                data["troopid"] = formation._info.id;
                if (self.pos != 0 && target.pos != 0)// 两个都在部队上
                {
                    formation.setType = 1;
                    formation.setOldPos = self.pos;
                    data["pos"] = target.pos;
                    data["heroid"] = self._info.heroid;
                    self.Socket.Send(self.CMD.WorldWar_sethero, data);
                }else if (self.pos == 0 && target.pos != 0 && target._info.heroid != 0)//一个在候选,一个在部队，装备对调
                {
                    // When the candidate has no troopid and the target's num exceeds 200, the send
                    // waits inside the callback given to tipPanel.show along with the excess, e.g.
                    // num 350 passes 150. Otherwise the request is sent at once with the same
                    // fields.
                    if(self._info.troopid == 0 && target._info.num > 200){
                        formation.tipPanel.show(target._info, target._info.num - 200, 2, delegate(){
                            formation.setType = 2;
                            formation.setOldPos = self.downPos;
                            data["pos"] = target.pos;
                            data["heroid"] = self._info.heroid;
                            self.Socket.Send(self.CMD.WorldWar_sethero, data);                           
                        });
                    }else{
                        formation.setType = 2;
                        formation.setOldPos = self.downPos;
                        data["pos"] = target.pos;
                        data["heroid"] = self._info.heroid;
                        self.Socket.Send(self.CMD.WorldWar_sethero, data);
                    }
                }else if (self.pos != 0 && target.pos == 0 && self._info.heroid != 0)//一个在部队，一个在候选,部队对调
                {
                    // Mirrors the case above with the roles swapped: the target candidate's heroid
                    // goes to self's slot, and a num above 200 on self goes through the tip panel
                    // first.
                    if(target._info.troopid == 0 && self._info.num > 200){
                        formation.tipPanel.show(self._info, self._info.num - 200, 2, delegate(){
                            formation.setType = 3;
                            formation.setOldPos = target.downPos;
                            data["pos"] = self.pos;
                            data["heroid"] = target._info.heroid;
                            self.Socket.Send(self.CMD.WorldWar_sethero, data);
                        });
                    }else{
                        formation.setType = 3;
                        formation.setOldPos = target.downPos;
                        data["pos"] = self.pos;
                        data["heroid"] = target._info.heroid;
                        self.Socket.Send(self.CMD.WorldWar_sethero, data);
                    }
                }else if (self.pos == 0 && target.pos != 0 && target._info.heroid == 0)
                {
                    // The target slot has no hero, so the candidate is placed directly with no num
                    // check.
                    formation.setType = 4;
                    formation.setOldPos = self.downPos;
                    data["pos"] = target.pos;
                    data["heroid"] = self._info.heroid;
                    self.Socket.Send(self.CMD.WorldWar_sethero, data);
                }else if (self.pos == 0 && target.pos == 0)//候选对调
                {
                    // Candidate swaps send nothing: the two downInfoList entries at downPos minus
                    // 1 are exchanged and both cards are redrawn, e.g. downPos 2 and 5 swap
                    // indexes 1 and 4.
                    int oldpos = self.downPos;
                    int newpos = target.downPos;

                    WorldWarData.NewTroopHeroInfo temp = formation.downInfoList[oldpos - 1];
                    WorldWarData.NewTroopHeroInfo temp2 = formation.downInfoList[newpos - 1];
                    formation.downInfoList[oldpos - 1] = temp2;
                    formation.downInfoList[newpos - 1] = temp;
                    self.show(formation.downInfoList[oldpos-1]);
                    target.show(formation.downInfoList[newpos-1]);
                }

               
                // Runs after every case except the early returns, including the swap and the sends
                // deferred to the tip panel.
                target.showSelect();
            }
			else if (go.name == "listContainer")//从部队拉出到候选
			{
                // Only a card in a troop slot dragged to the list sends a removal with heroid 0. A
                // candidate dropped on the list just snaps back and is selected again.
                if (go.name == "listContainer" && self.pos != 0)
				{
					showReturn();
					if (self._info.num > 200)
					{
						formation.tipPanel.show(self._info, self._info.num - 200, 2, delegate()
						{
							formation.setType = 5;
                            JsonData data = new JsonData();
                            data["troopid"] = formation._info.id;
                            data["pos"] = self.pos;
                            data["heroid"] = 0;
                            self.Socket.Send(self.CMD.WorldWar_sethero, data);
                        });
					}else{
                        formation.setType = 5;
                        JsonData data = new JsonData();
                        data["troopid"] = formation._info.id;
                        data["pos"] = self.pos;
                        data["heroid"] = 0;
                        self.Socket.Send(self.CMD.WorldWar_sethero, data);
                    }
                }
                else
                {
                    showReturn();
                    self.showSelect();
                }
            }
            else//没有移动到其他上面
            {
                showReturn();
                self.showSelect();
            }
        }
        showReturn();
    }
	


    public void showReturn(GameObject go = null)
    {
        // Reparenting the card and zeroing its position undo the drag. Switching the object off
        // and on makes Unity call its OnDisable and OnEnable again.
        transform.parent = initParent;
        transform.localPosition = new Vector2(0, 0);
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
}
