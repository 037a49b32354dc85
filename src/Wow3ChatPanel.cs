using LitJson;

/// <summary>
/// The world-war chat, opened with a text ready to send. It lists each line that the chat
/// command's replies and pushes give, and opens a linked report's detail.
/// </summary>
public class Wow3ChatPanel : BaseMonoBehaviour
{
    public UIInput input;
    public Wow3MainChatScrollView scrollView;

    public void show(Wow3MainUpPanel up, string text)
    {
        input.value = text;
        gameObject.SetActive(true);
    }

    void OnEnable()
    {
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_chat, onChat);
            Socket.addCallBack(CMD.WorldWar_viewReport, onViewReport);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_chat, onChat);
            Socket.removeCallBack(CMD.WorldWar_viewReport, onViewReport);
        }
    }

    void onChat(JsonData msg)
    {
        scrollView.addItem(JsonMapper.ToObject<WorldWarChatData.WorldWarChatMsg>(msg["data"].ToJson()));
        scrollView.Reposition();
    }

    void onViewReport(JsonData msg)
    {
        Data.worldWar.initReportDetail(msg["data"]);
        main.showWow3ReportPanel().showResult();
    }
}
