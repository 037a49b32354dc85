/*
 * One row of the alliance application list. show stores the applicant and writes the role name
 * into a localized format string. Approve and reject both record this row as the panel's
 * selectItem and send the applicant's uid to the server. Clicking the name opens that player's
 * information panel.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionApplyDetailItem : BaseMonoBehaviour {
    public GameObject okBtn;
    public GameObject cancelBtn;
    public UILabel nameTxt;
    WorldWarData.AllianceApplyInfo _info;
    public Wow3UnionApplyDetailPanel panel;
    public Wow3UnionApplyDetailScrollView list;
    string uid;

    void Awake() {
        UIEventListener.Get(okBtn).onClick = onClick;
        UIEventListener.Get(cancelBtn).onClick = onClick;
        UIEventListener.Get(nameTxt.gameObject).onClick = onClick;
    }

    private void onClick(GameObject go) {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn) {
            // Recording the row before the send leaves panel.selectItem pointing at the last row
            // acted on.
            panel.selectItem = this;
            JsonData send = new JsonData();
            send["uid"] = _info.uid;
            Socket.Send(CMD.WorldWar_agree, send);
        } else if (go == cancelBtn) {
            panel.selectItem = this;
            JsonData send = new JsonData();
            send["uid"] = _info.uid;
            Socket.Send(CMD.WorldWar_reject, send);
        }
        else if (go == nameTxt.gameObject)
        {
            BaseMonoBehaviour.main.showWow3InformationPanel(uid, 1);
        }
    }

    public void show(WorldWarData.AllianceApplyInfo info) {
        gameObject.SetActive(true);
        _info = info;
        uid = info.uid;
        nameTxt.text = string.Format(Manager.Language.GetString("Wow3UnionApplyDetailItem.nameTxt"), info.role_name);
    }
}
