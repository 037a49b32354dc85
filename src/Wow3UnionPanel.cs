using LitJson;
using UnityEngine;

/// <summary>
/// An alliance: its name, level and members, and the ways to its cities, its join requests and
/// its member list. The requests and member changes the leaders make come back here.
/// </summary>
public class Wow3UnionPanel : BaseMonoBehaviour
{
    public GameObject unionmain;
    public UILabel modulartitleTxt;
    public UILabel nameTxt;
    public UILabel levelTxt;
    public UILabel memberTxt;
    public GameObject cityBtn;
    public GameObject applyBtn;
    public GameObject memberBtn;
    public GameObject closeBtn;

    private Wow3Union0ccupyPanel occupyPanel;
    private Wow3UnionApplyDetailPanel applyPanel;
    private Wow3UnionMemberPanel memberPanel;

    void Awake()
    {
        occupyPanel = part<Wow3Union0ccupyPanel>("occupyPanel");
        occupyPanel.unionmain = unionmain;
        occupyPanel.modulartitleTxt = modulartitleTxt;
        applyPanel = part<Wow3UnionApplyDetailPanel>("applyPanel");
        memberPanel = part<Wow3UnionMemberPanel>("memberPanel");
        TransformUtils.setText(cityBtn.transform, "Label", Manager.Language.GetString("Wow3UnionPanel.cityTxt"));
        TransformUtils.setText(applyBtn.transform, "Label", Manager.Language.GetString("Wow3UnionPanel.applyTxt"));
        TransformUtils.setText(memberBtn.transform, "Label", Manager.Language.GetString("Wow3UnionPanel.memberTxt"));
        UIEventListener.Get(cityBtn).onClick = onClick;
        UIEventListener.Get(applyBtn).onClick = onClick;
        UIEventListener.Get(memberBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    /// <summary>
    /// A sub-panel, hidden until its button opens it.
    /// </summary>
    private T part<T>(string name) where T : Component
    {
        GameObject go = transform.Find(name).gameObject;
        go.SetActive(false);
        return go.GetComponent<T>();
    }

    void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_allianceInfo, onInfo);
            Socket.addCallBack(CMD.WorldWar_agree, onAnswer);
            Socket.addCallBack(CMD.WorldWar_reject, onAnswer);
            Socket.addCallBack(CMD.WorldWar_op, onOp);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_allianceInfo, onInfo);
            Socket.removeCallBack(CMD.WorldWar_agree, onAnswer);
            Socket.removeCallBack(CMD.WorldWar_reject, onAnswer);
            Socket.removeCallBack(CMD.WorldWar_op, onOp);
        }
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            main.hideWow3UnionPanel();
            return;
        }
        unionmain.SetActive(false);
        if (go == cityBtn)
        {
            modulartitleTxt.text = Manager.Language.GetString("Wow3UnionPanel.cityTxt");
            occupyPanel.gameObject.SetActive(true);
        }
        else if (go == applyBtn)
        {
            applyPanel.show();
        }
        else if (go == memberBtn)
        {
            memberPanel.show();
        }
    }

    /// <summary>
    /// An empty id asks for the player's own alliance.
    /// </summary>
    public void show(string id)
    {
        occupyPanel.gameObject.SetActive(false);
        applyPanel.gameObject.SetActive(false);
        memberPanel.gameObject.SetActive(false);
        gameObject.SetActive(true);
        applyshow();
        JsonData send = new JsonData();
        send["id"] = id;
        Socket.Send(CMD.WorldWar_allianceInfo, send);
    }

    /// <summary>
    /// Back to the alliance's main view.
    /// </summary>
    public void applyshow()
    {
        unionmain.SetActive(true);
        modulartitleTxt.text = Manager.Language.GetString("Wow3UnionPanel.modulartitleTxt");
    }

    void onInfo(JsonData msg)
    {
        Data.worldWar.initAllianceInfo(msg["data"]);
        WorldWarData.AllianceInfo info = Data.worldWar.allianceInfo;
        nameTxt.text = info.name;
        levelTxt.text = "Lv." + info.level;
        memberTxt.text = string.Format("{0}/{1}", info.num, info.max);
        // Only the leader and the vice-leaders (pos 1 and 2) answer join requests.
        applyBtn.SetActive(info.pos == 1 || info.pos == 2);
    }

    /// <summary>
    /// A join request answered ({uid}): it leaves the list.
    /// </summary>
    void onAnswer(JsonData msg)
    {
        string uid = (string)msg["data"]["uid"];
        Data.worldWar.allianceApplyList.RemoveAll(a => a.uid == uid);
        applyPanel.show();
    }

    /// <summary>
    /// A member changed ({type, pos, uid}): 1 a new rank, 2 the leadership handed to them, 3 expelled.
    /// </summary>
    void onOp(JsonData msg)
    {
        JsonData data = msg["data"];
        int type = (int)data["type"];
        WorldWarData.AllianceMemberInfo member = Data.worldWar.memberList.Find(m => m.uid == (string)data["uid"]);
        if (type == 1)
        {
            member.pos = (int)data["pos"];
        }
        else if (type == 2)
        {
            Data.worldWar.memberList.Find(m => m.pos == 1).pos = (int)WorldWarData.Wow3UnionMemberGroup.Carefree;
            member.pos = 1;
            Data.worldWar.allianceInfo.pos = (int)WorldWarData.Wow3UnionMemberGroup.Carefree;
        }
        else if (type == 3)
        {
            Data.worldWar.memberList.Remove(member);
        }
        Data.worldWar.countPositions();
        memberPanel.show();
    }
}
