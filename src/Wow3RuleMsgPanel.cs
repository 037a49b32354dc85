/// <summary>
/// The rules of the world-war targets.
/// </summary>
public class Wow3RuleMsgPanel : BaseMonoBehaviour
{
    public UILabel msgTxt;

    void Awake()
    {
        msgTxt.text = Manager.Language.GetString("Wow3RuleMsgPanel.msgTxt");
    }
}
