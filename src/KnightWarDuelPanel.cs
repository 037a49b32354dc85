/*
 * Draws a sixteen-entrant bracket, eight slots per side, with winner lines and battle badges for
 * each round, a finalist pair and a final badge. It also shows event icons, a card counter and a
 * like button. Enabling the object registers socket callbacks and requests race info, regular or
 * emperor depending on type. The reply is stored in Data.kingwar and show() redraws everything
 * from that shared state. Card, event and reward replies update Data.kingwar.race and redraw only
 * the parts they touch. Each KnightWarDuelPlayer slot reads selectPlayer, type and cardOKPanel
 * back from this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Text;
using System.Linq;
using System;

public class KnightWarDuelPanel : BaseMonoBehaviour {

    public GameObject closeBtn;

    public KnightWarPanel knightWarPanel;

    public UISprite landSp;

    public UILabel nameTxt;

    public UILabel starTxt;

    public UILabel roundTxt;

    public UIScrollView scrollView;

    public UIGrid grid;

    public GameObject cardicon;

    public UISprite card;

    public UILabel restTxt;

    /// <summary>
    /// The slot whose menu was last toggled. KnightWarDuelPlayer writes it so that opening one
    /// slot's menu closes the one opened before.
    /// </summary>
    public KnightWarDuelPlayer selectPlayer;

    public KnightWarEventPanel eventPanel;

    public KnightWarCardOKPanel cardOKPanel;

    public GameObject winSign1;

    public GameObject winSign2;

    public GameObject top1;
    public GameObject top2;
    public GameObject empTexture;

    public GameObject introduceBtn;
    public GameObject introducePanel;
    public UILabel descTxt;
    public GameObject smallCloseBtn;

    public GameObject rankRewardBtn;
    public KnightWarDuelRewardPanel rewardPanel;

    public GameObject likeBtn;

    /// <summary>
    /// Both lists hold slots 1 to 8 in order. leftList[i] shows memberList[i] and rightList[i]
    /// shows memberList[i + 8].
    /// </summary>
    private List<KnightWarDuelPlayer> leftList;
    private List<KnightWarDuelPlayer> rightList;

    /// <summary>
    /// Winner lines, two per match: index 2k lights when match k has winner 0, and 2k + 1
    /// otherwise. The lists hold 16, 8 and 4 entries for rounds one to three.
    /// </summary>
    private List<GameObject> line1List;
    private List<GameObject> line2List;
    private List<GameObject> line3List;

    /// <summary>
    /// Battle badges, one per match: 8 for round one, 4 for round two and 2 for round three. A gray
    /// badge means the match has no combat id to replay.
    /// </summary>
    private List<UISprite> bo1List;
    private List<UISprite> bo2List;
    private List<UISprite> bo3List;

    /// <summary>
    /// Finalist slots, filled from raceList3[0] and raceList3[1] once step reaches 3.
    /// </summary>
    private KnightWarDuelPlayer leftTeam;
    private KnightWarDuelPlayer rightTeam;

    /// <summary>
    /// Badge for the final match. It is shown only at step 4 when the final has a winner uid.
    /// </summary>
    private UISprite redPlay;

    /// <summary>
    /// True when the local role occupies one of the sixteen slots. It enables the attack buttons
    /// and the card display.
    /// </summary>
    public bool IsInWar = false;

    private bool initAwake = false;

    //翻译 
    private UILabel titeTxt;
    private UILabel Label;
    private UILabel Label1;
    private UILabel likeTxt;

    /// <summary>
    /// 1 selects the regular race and 2 the emperor race. This choice drives the request command,
    /// close behaviour, description text, header, win-sign placement and like button.
    /// </summary>
    public int type = 1;

    /// <summary>
    /// The translated label texts are set on every call. The lookups below run only once.
    /// </summary>
    void Awake()
    {
        //翻译 
        titeTxt = transform.Find("BG/titleTxt").GetComponent<UILabel>();
        Label = transform.Find("BG/emperorBtn/Label").GetComponent<UILabel>();
        Label1 = transform.Find("introduceBtn/Label").GetComponent<UILabel>();
        likeTxt = transform.Find("likeBtn/likeTxt").GetComponent<UILabel>();

        titeTxt.text = Manager.Language.GetString("KnightWarDuelPanel.titeTxt");
        Label.text = Manager.Language.GetString("KnightWarDuelPanel.Label");
        Label1.text = Manager.Language.GetString("KnightWarDuelPanel.Label1");
        likeTxt.text = Manager.Language.GetString("KnightWarDuelPanel.likeTxt");
        //end
        if (initAwake)
            return;
        leftList = new List<KnightWarDuelPlayer>();
        rightList = new List<KnightWarDuelPlayer>();

        line1List = new List<GameObject>();
        line2List = new List<GameObject>();
        line3List = new List<GameObject>();

        bo1List = new List<UISprite>();
        bo2List = new List<UISprite>();
        bo3List = new List<UISprite>();

        for (int i = 1; i <= 16; i++)
        {
            GameObject line = i <= 8 ? transform.Find("winLineL/line" + i).gameObject
                : transform.Find("winLineR/line" + (i - 8)).gameObject;
            line1List.Add(line);
        }

        // One loop fills lists of different sizes. The first four passes also add the round-three
        // lines (line31, line32 per side) and the round-two badges (bo21, bo22 per side). Every
        // pass adds a slot per side, a round-two line and a round-one badge. For example, i = 6
        // gives winLineR/line22 and winLineR/bo2.
        for (int i = 1; i <= 8; i++)
        {
            if (i <= 4)
            {
                GameObject line = i <= 2 ? transform.Find("winLineL/line3" + i).gameObject
                    : transform.Find("winLineR/line3" + (i - 2)).gameObject;
                line3List.Add(line);

                UISprite bo = i <= 2 ? transform.Find("winLineL/bo2" + i).GetComponent<UISprite>()
                    : transform.Find("winLineR/bo2" + (i - 2)).GetComponent<UISprite>();
                bo2List.Add(bo);
            }
            KnightWarDuelPlayer left = transform.Find("leftGrid/DuelPlayer" + i).GetComponent<KnightWarDuelPlayer>();
            leftList.Add(left);

            KnightWarDuelPlayer right = transform.Find("rightGrid/DuelPlayer" + i).GetComponent<KnightWarDuelPlayer>();
            rightList.Add(right);

            GameObject line2 = i <= 4 ? transform.Find("winLineL/line2" + i).gameObject
                : transform.Find("winLineR/line2" + (i - 4)).gameObject;
            line2List.Add(line2);

            UISprite bo1 = i <= 4 ? transform.Find("winLineL/bo" + i).GetComponent<UISprite>()
                : transform.Find("winLineR/bo" + (i - 4)).GetComponent<UISprite>();
            bo1List.Add(bo1);
        }

        // Each side's single round-three badge is named bo31, under its own parent.
        UISprite bo3 = transform.Find("winLineL/bo31").GetComponent<UISprite>();
        bo3List.Add(bo3);
        UISprite bo33 = transform.Find("winLineR/bo31").GetComponent<UISprite>();
        bo3List.Add(bo33);

        redPlay = transform.Find("redPlay").GetComponent<UISprite>();

        leftTeam = transform.Find("DuelPlayer101").GetComponent<KnightWarDuelPlayer>();
        rightTeam = transform.Find("DuelPlayer102").GetComponent<KnightWarDuelPlayer>();

        // All buttons share onClick, which tells them apart by reference.
        UIEventListener.Get(closeBtn).onClick = onClick;
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(introduceBtn).onClick = onClick;
        UIEventListener.Get(rankRewardBtn).onClick = onClick;

        UIEventListener.Get(likeBtn).onClick = onClick;

        // The card uses onPress rather than onClick so its tooltip stays up only while it is held.
        UIEventListener.Get(card.gameObject).onPress = onPress;
        initAwake = true;
    }

    void onPress(GameObject go, bool state)
    {
        // With no cards, cardList[0] would throw, so pressing does nothing.
        if (Data.kingwar.race.cardList.Count == 0)
        {
            return;
        }

        if (state)
        {
            kingwar_card kwc = Cache.KingwarCardList[Data.kingwar.race.cardList[0]];
            UITooltip.Show(kwc.tips_des);
        }
        else
        {
            UITooltip.Hide();
        }
    }


    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            // The regular race returns to the land panel. The emperor race closes the whole knight
            // war panel and goes to the index panel.
            if (type == 1)
            {
                gameObject.SetActive(false);
                knightWarPanel.showLandPanel();
            }
            else if (type == 2)
            {
                main.hideKnightWarPanel();
                main.showIndexPanel();
            }
        }
        else if (go == smallCloseBtn)
        {
            introducePanel.SetActive(false);
        }
        else if (go == introduceBtn)
        {
            introducePanel.SetActive(true);
            if (type == 1)
            {
                descTxt.text = Manager.Language.GetString("KnightWarDuelPanel.descTxt");
            }
            else if (type == 2)
            {
                descTxt.text = Manager.Language.GetString("KnightWarDuelPanel.descTxt1");
            }
        }
        else if (go == rankRewardBtn)
        {
            // Land rewards are fetched once. If landres is still null, the request is sent and
            // OnLandResInfo opens the reward panel when the reply arrives.
            if (Data.kingwar.landres == null)
            {
                Socket.Send(CMD.KingWar_getLandRes);
            }
            else
            {
                rewardPanel.show(type);
            }
        }
        else if (go == likeBtn)
        {
            // Nothing changes locally here. OnAgree disables the button when the server replies.
            Socket.Send(CMD.KingWar_agree);
        }
    }

    void OnEnable()
    {
        // Callbacks are registered here and removed in OnDisable, so replies are handled only
        // while the panel is active. The race request is sent after registration so its reply has
        // a handler.
        if (Socket)
        {
            Socket.addCallBack(CMD.KingWar_getRaceInfo, OnRaceInfo);
            // Both race commands share OnRaceInfo, because show() branches on type itself.
            Socket.addCallBack(CMD.KingWar_getEmperorRaceInfo, OnRaceInfo);
            Socket.addCallBack(CMD.KingWar_card, OnCardInfo);
            Socket.addCallBack(CMD.KingWar_event, OnEventInfo);
            Socket.addCallBack(CMD.KingWar_delEvent, OnDelEvent);
            Socket.addCallBack(CMD.KingWar_fetchEventRes, OnFetchEventRes);
            Socket.addCallBack(CMD.KingWar_getLandRes, OnLandResInfo);
            Socket.addCallBack(CMD.KingWar_agree, OnAgree);

            if (type == 1)
            {
                Socket.Send(CMD.KingWar_getRaceInfo);
            }
            else if (type == 2)
            {
                Socket.Send(CMD.KingWar_getEmperorRaceInfo);
            }
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.KingWar_getRaceInfo, OnRaceInfo);
            Socket.removeCallBack(CMD.KingWar_getEmperorRaceInfo, OnRaceInfo);
            Socket.removeCallBack(CMD.KingWar_card, OnCardInfo);
            Socket.removeCallBack(CMD.KingWar_event, OnEventInfo);
            Socket.removeCallBack(CMD.KingWar_delEvent, OnDelEvent);
            Socket.removeCallBack(CMD.KingWar_fetchEventRes, OnFetchEventRes);
            Socket.removeCallBack(CMD.KingWar_getLandRes, OnLandResInfo);
            Socket.removeCallBack(CMD.KingWar_agree, OnAgree);
        }
    }

    void OnAgree(JsonData msg)
    {
        // Setting agree to 2 keeps the button disabled on later redraws, since show() enables it
        // only while agree is below 2.
        Data.kingwar.race.agree = 2;
        likeBtn.GetComponent<UIButton>().isEnabled = false;
    }

    void OnLandResInfo(JsonData msg)
    {
        Data.kingwar.initLandRes(msg["data"]);
        rewardPanel.show(type);
    }

    void OnRaceInfo(JsonData msg)
    {
        Data.kingwar.initRaceInfo(msg["data"]);
        show();
    }

    /// <summary>
    /// Handles the reply to a played card. It replaces cardList with the server's list and updates
    /// the target member's good and bad counts. It removes the consumed event and redraws the
    /// events and the card. Last, it shows the card's point, red when debuff is 1 and green
    /// otherwise. For example, debuff 1 with point 5 gives "[FF0000]5".
    /// </summary>
    void OnCardInfo(JsonData msg)
    {
        Data.kingwar.race.cardList = new List<int>();
        for (int i = 0; i < msg["data"]["cards"].Count; i++)
        {
            Data.kingwar.race.cardList.Add(Convert.ToInt32(msg["data"]["cards"][i].ToString()));
        }
        string uid = msg["data"]["uid"].ToString();

        // Only the first member with the uid is updated. Its slot is redrawn only if
        // findPlayerByUid finds it on screen.
        for (int i = 0; i < Data.kingwar.race.memberList.Count; i++)
        {
            KingWarData.RaceMemberInfo rmi = Data.kingwar.race.memberList[i];
            if (rmi.uid == uid)
            {
                rmi.good = (int)msg["data"]["good"];
                rmi.bad = (int)msg["data"]["bad"];

                KnightWarDuelPlayer player = findPlayerByUid(uid);
                if (player != null)
                {
                    player.show(rmi);
                }

                break;
            }
        }

        // The event with the returned evid is removed, at most one match, before showEvent
        // rebuilds the icons.
        int evid = (int)msg["data"]["evid"];
        for (int i = 0; i < Data.kingwar.race.eventList.Count; i++)
        {
            KingWarData.RaceEventInfo rei = Data.kingwar.race.eventList[i];
            if (evid == rei.id)
            {
                Data.kingwar.race.eventList.Remove(rei);
                break;
            }
        }

        showEvent();

        showCard();

        int cardid = (int)msg["data"]["cardid"];

        kingwar_card kwc = Cache.KingwarCardList[cardid];

        string cardstr = string.Format("{0}{1}", kwc.debuff == 1 ? "[FF0000]" : "[00FF00]", kwc.point);

        Tip.show(cardstr, 20);
    }

    /// <summary>
    /// This is the reply to clicking an event icon, which showEvent wires to send KingWar_event.
    /// </summary>
    void OnEventInfo(JsonData msg)
    {
        Data.kingwar.initEventDetail(msg["data"]);
        eventPanel.show(Data.kingwar.eventDetail);
    }

    void OnDelEvent(JsonData msg)
    {
        // Same removal-by-id as in OnCardInfo, followed by a redraw of the icons.
        int evid = (int)msg["data"]["id"];
        for (int i = 0; i < Data.kingwar.race.eventList.Count; i++)
        {
            KingWarData.RaceEventInfo rei = Data.kingwar.race.eventList[i];
            if (evid == rei.id)
            {
                Data.kingwar.race.eventList.Remove(rei);
                break;
            }
        }
        showEvent();
    }

    void OnFetchEventRes(JsonData msg)
    {
        // Once the reward is fetched, the open event panel swaps its get button for a text label.
        eventPanel.getBtn.gameObject.SetActive(false);
        eventPanel.getTxt.gameObject.SetActive(true);
    }

    /// <summary>
    /// Redraws from scratch. It first hides every line and the final badge and grays every badge.
    /// It then reveals one more round for each value of race.step, so step 2 shows rounds one and
    /// two.
    /// </summary>
    public void show()
    {
        if (!initAwake)
            Awake();

        for (int i = 0; i < line1List.Count; i++)
        {
            line1List[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < line2List.Count; i++)
        {
            line2List[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < line3List.Count; i++)
        {
            line3List[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < bo1List.Count; i++)
        {
            bo1List[i].isGray = true;
        }

        for (int i = 0; i < bo2List.Count; i++)
        {
            bo2List[i].isGray = true;
        }

        for (int i = 0; i < bo3List.Count; i++)
        {
            bo3List[i].isGray = true;
        }

        redPlay.gameObject.SetActive(false);

        // An empty memberList fills all sixteen slots with placeholder text. Otherwise the first
        // 16 members are read, 0–7 to the left and 8–15 to the right.
        if (Data.kingwar.race.memberList.Count == 0)
        {
            for (int i = 0; i < 16; i++)
            {
                if (i < 8)
                {
                    leftList[i].showNone("[FFFF00]待定");
                }
                else
                {
                    rightList[i - 8].showNone("[FFFF00]待定");
                }
            }
        }
        else
        {
            for (int i = 0; i < 16; i++)
            {
                if (i < 8)
                {
                    leftList[i].show(Data.kingwar.race.memberList[i]);
                }
                else
                {
                    rightList[i - 8].show(Data.kingwar.race.memberList[i]);
                }
            }
        }

        // The finalists are reset to placeholders. Only the step-3 block below can fill them
        // again.
        leftTeam.showNone("[FFFF00]待定");

        rightTeam.showNone("[FFFF00]待定");

        winSign1.gameObject.SetActive(false);
        winSign2.gameObject.SetActive(false);

        if (Data.kingwar.race.step >= 1)
        {
            for (int i = 0; i < Data.kingwar.race.raceList1.Count; i++)
            {
                KingWarData.RaceRaceInfo rri = Data.kingwar.race.raceList1[i];
                bo1List[i].isGray = string.IsNullOrEmpty(rri.combatid);

                if (!string.IsNullOrEmpty(rri.uid))
                {
                    if (rri.winner == 0)
                    {
                        line1List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line1List[i * 2 + 1].SetActive(true);
                    }
                    bo1List[i].name = rri.combatid;
                    IndexPanel.RegistUIButton(bo1List[i].gameObject, (go) =>
                    {
                        UISprite bo = go.GetComponent<UISprite>();
                        if (!bo.isGray)
                        {
                            JsonData sendData = new JsonData();
                            sendData["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, sendData);
                        }
                    });
                }
            }
        }

        // Round two follows the same rules over raceList2, bo2List and line2List.
        if (Data.kingwar.race.step >= 2)
        {
            for (int i = 0; i < Data.kingwar.race.raceList2.Count; i++)
            {
                KingWarData.RaceRaceInfo rri = Data.kingwar.race.raceList2[i];
                bo2List[i].isGray = string.IsNullOrEmpty(rri.combatid);

                if (!string.IsNullOrEmpty(rri.uid))
                {
                    if (rri.winner == 0)
                    {
                        line2List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line2List[i * 2 + 1].SetActive(true);
                    }
                    bo2List[i].name = rri.combatid;
                    IndexPanel.RegistUIButton(bo2List[i].gameObject, (go) =>
                    {
                        UISprite bo = go.GetComponent<UISprite>();
                        if (!bo.isGray)
                        {
                            JsonData sendData = new JsonData();
                            sendData["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, sendData);
                        }
                    });
                }
            }
        }

        // Round three also looks up the winner uid in memberList. Match 0 fills leftTeam and every
        // other match fills rightTeam.
        if (Data.kingwar.race.step >= 3)
        {
            for (int i = 0; i < Data.kingwar.race.raceList3.Count; i++)
            {
                KingWarData.RaceRaceInfo rri = Data.kingwar.race.raceList3[i];
                bo3List[i].isGray = string.IsNullOrEmpty(rri.combatid);

                if (!string.IsNullOrEmpty(rri.uid))
                {
                    if (rri.winner == 0)
                    {
                        line3List[i * 2].SetActive(true);
                    }
                    else
                    {
                        line3List[i * 2 + 1].SetActive(true);
                    }
                    bo3List[i].name = rri.combatid;
                    IndexPanel.RegistUIButton(bo3List[i].gameObject, (go) =>
                    {
                        UISprite bo = go.GetComponent<UISprite>();
                        if (!bo.isGray)
                        {
                            JsonData sendData = new JsonData();
                            sendData["id"] = go.name;
                            Socket.Send(CMD.Arena_combatlog, sendData);
                        }
                    });
                    for (int j = 0; j < Data.kingwar.race.memberList.Count; j++)
                    {
                        if (rri.uid == Data.kingwar.race.memberList[j].uid)
                        {
                            if (i == 0)
                            {
                                leftTeam.show(Data.kingwar.race.memberList[j]);
                            }
                            else
                            {
                                rightTeam.show(Data.kingwar.race.memberList[j]);
                            }
                            break;
                        }
                    }
                }
            }
        }

        // The final badge shows when the final has a winner uid. The winner is matched against the
        // finalists' _info, so this relies on the step-3 block having run. Which sign shows, and
        // at what height above or below centre, depends on type.
        if (Data.kingwar.race.step >= 4)
        {
            for (int i = 0; i < Data.kingwar.race.raceList4.Count; i++)
            {
                KingWarData.RaceRaceInfo rri = Data.kingwar.race.raceList4[i];
                redPlay.gameObject.SetActive(!string.IsNullOrEmpty(rri.uid));
                redPlay.name = rri.combatid;
                IndexPanel.RegistUIButton(redPlay.gameObject, (go) =>
                {
                    UISprite bo = go.GetComponent<UISprite>();
                    if (!bo.isGray)
                    {
                        JsonData sendData = new JsonData();
                        sendData["id"] = go.name;
                        Socket.Send(CMD.Arena_combatlog, sendData);
                    }
                });
                if (leftTeam._info != null && rri.uid == leftTeam._info.uid)
                {
                    if (type == 1)
                    {
                        winSign1.gameObject.SetActive(true);
                        winSign1.transform.localPosition = new Vector3(0, 97, 0);
                    }
                    else if (type == 2)
                    {
                        winSign2.gameObject.SetActive(true);
                        winSign2.transform.localPosition = new Vector3(0, 103, 0);
                    }
                }
                else if (rightTeam._info != null && rri.uid == rightTeam._info.uid)
                {
                    if (type == 1)
                    {
                        winSign1.gameObject.SetActive(true);
                        winSign1.transform.localPosition = new Vector3(0, -103, 0);
                    }
                    else if (type == 2)
                    {
                        winSign2.gameObject.SetActive(true);
                        winSign2.transform.localPosition = new Vector3(0, -97, 0);
                    }
                }
            }
        }

        // The regular race shows its land sprite (Division plus areaid), stars and star-coloured
        // name. The emperor race shows the round number and its own header.
        if (type == 1)
        {
            top1.SetActive(true);
            top2.SetActive(false);
            empTexture.SetActive(false);

            landSp.spriteName = string.Format("Division{0}", Data.kingwar.race.areaid);

            starTxt.text = Data.kingwar.race.star.ToString();
            nameTxt.text = string.Format("{0}{1}", Data.kingwar.getColorByStar(Data.kingwar.race.star), Data.kingwar.race.name);
        }
        else if (type == 2)
        {
            top1.SetActive(false);
            top2.SetActive(true);

            empTexture.SetActive(true);

            roundTxt.text = Data.kingwar.round.ToString();
           
        }

        // In the emperor race the like button is visible only when agree is nonzero and clickable
        // only while agree is below 2.
        if (type == 2)
        {
            likeBtn.SetActive(Data.kingwar.race.agree != 0);
            likeBtn.GetComponent<UIButton>().isEnabled = Data.kingwar.race.agree < 2;
        }
        else
        {
            likeBtn.SetActive(false);
        }

        showEvent();


        // findPlayerByUid reads the slots' _info, so this must run after the slots are filled
        // above.
        IsInWar = findPlayerByUid(Data.role.uid) != null;

        // leftList and rightList have the same length, so index i covers one slot on each side.
        for (int i = 0; i < leftList.Count; i++)
        {
            UIButton atk1 = leftList[i].transform.Find("menu/atkBtn").GetComponent<UIButton>();
            UIButton atk2 = rightList[i].transform.Find("menu/atkBtn").GetComponent<UIButton>();
            atk1.isEnabled = IsInWar;
            atk2.isEnabled = IsInWar;
        }

        if (IsInWar)
        {
            card.gameObject.SetActive(true);
            showCard();
        }
        else
        {
            card.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Icons are rebuilt from the event list each time. The old ones are destroyed at once, so
    /// Reposition places only the new ones.
    /// </summary>
    private void showEvent()
    {
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(grid.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < Data.kingwar.race.eventList.Count; i++)
        {
            KingWarData.RaceEventInfo rei = Data.kingwar.race.eventList[i];
            GameObject go = NGUITools.AddChild(grid.gameObject, cardicon);
            UISprite sp = go.GetComponent<UISprite>();
            sp.spriteName = string.Format("event{0}", rei.cid);
            // The name encodes "id:cid". For example, id 12 with cid 3 gives "12:3", and the click
            // handler sends 12 along with type.
            sp.name = string.Format("{0}:{1}", rei.id, rei.cid);
            sp.gameObject.SetActive(true);

            UIEventListener.Get(sp.gameObject).onClick = (go1) =>
            {
                string[] strs = go1.name.Split(':');
                JsonData sendJson = new JsonData();
                sendJson["type"] = type;
                sendJson["id"] = Convert.ToInt32(strs[0]);
                Socket.Send(CMD.KingWar_event, sendJson);
            };
        }
        grid.Reposition();

        // The icons were rebuilt, so the scroll view is moved back to its start.
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Shows the sprite of the first card in cardList, or card0 when it is empty. The count text
    /// receives a colour tag (red for zero, green otherwise) and the card count as format
    /// arguments.
    /// </summary>
    private void showCard()
    {
        if (Data.kingwar.race.cardList.Count != 0)
        {
            card.spriteName = string.Format("card{0}", Data.kingwar.race.cardList[0]);
        }
        else
        {
            card.spriteName = "card0";
        }
        restTxt.text = string.Format(Manager.Language.GetString("KnightWarDuelPanel.restTxt"), Data.kingwar.race.cardList.Count == 0 ? "[FF0000]" : "[00FF00]", Data.kingwar.race.cardList.Count);
    }

    /// <summary>
    /// Checks left[i] and right[i] together for each i. Placeholder slots have null _info and are
    /// skipped. Returns the first match, or null when the uid is in no slot.
    /// </summary>
    private KnightWarDuelPlayer findPlayerByUid(string uid)
    {
        for (int i = 0; i < leftList.Count; i++)
        {
            KnightWarDuelPlayer left = leftList[i];
            KnightWarDuelPlayer right = rightList[i];

            if (left._info != null && left._info.uid == uid)
            {
                return left;
            }

            if (right._info != null && right._info.uid == uid)
            {
                return right;
            }
        }

        return null;
    }
}
