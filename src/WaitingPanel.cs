/// <summary>
/// The login queue: how many players are ahead.
/// </summary>
public class WaitingPanel : BaseMonoBehaviour
{
    public UILabel numTxt;

    public void show(int val)
    {
        gameObject.SetActive(true);
        numTxt.text = string.Format(Manager.Language.GetString("WaitingPanel.numTxt"), val);
    }
}
