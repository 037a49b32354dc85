/*
 * Fills the report-detail view from Data.worldWar.reDetail and asks the server to share that
 * report. show reads reDetail, so it must be filled before show is called. A share click records
 * the chosen chat in reportPanel.shareId and sends only the report's id, while close just hides
 * the panel.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// A battle report's detail: both sides' troops, the result for the player, and the buttons that
/// share it to the world (1) or alliance (2) chat.
/// </summary>
public class Wow3ReportResultPanel : BaseMonoBehaviour
{
    public Wow3ReportHero attackHero;
    public Wow3ReportHero defendHero;
    public UISprite resultSp;
    public GameObject shareBtn1;
    public GameObject shareBtn2;
    public GameObject closeBtn;
    public Wow3ReportPanel reportPanel;

    void Awake()
    {
        TransformUtils.setText(shareBtn1.transform, "Label", Manager.Language.GetString("Wow3ReportResultPanel.shareTxt1"));
        TransformUtils.setText(shareBtn2.transform, "Label", Manager.Language.GetString("Wow3ReportResultPanel.shareTxt2"));
        UIEventListener.Get(shareBtn1).onClick = onClick;
        UIEventListener.Get(shareBtn2).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
            return;
        }
        // Any button other than close counts as a share: shareBtn1 gives 1, every other button
        // gives 2.
        reportPanel.shareId = go == shareBtn1 ? 1 : 2;
        JsonData send = new JsonData();
        send["id"] = Data.worldWar.reDetail.id;
        Socket.Send(CMD.WorldWar_shareReport, send);
    }

    public void show()
    {
        gameObject.SetActive(true);
        WorldWarData.ReportDetail detail = Data.worldWar.reDetail;
        attackHero.show(detail.attack);
        defendHero.show(detail.defend);
        // win: 0 the attacker won, 1 the defender, 2 a tie.
        if (detail.win == 2)
        {
            resultSp.spriteName = "tied";
        }
        else
        {
            // Compares "the attacker won" with "the player attacked". For example, win 1 for an
            // attacking player gives false == true, so losemark; win 1 for a defending player
            // gives false == false, so winmark.
            resultSp.spriteName = (detail.win == 0) == (detail.attack.id == Data.role.uid) ? "winmark" : "losemark";
        }
    }
}
