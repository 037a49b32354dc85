/// <summary>
/// The equipment merge screen, opened on one of its tabs.
/// </summary>
public class MergePanel : PopupPanel
{
    public UILabel title;

    public void show(int tab)
    {
        gameObject.SetActive(true);
        title.text = Manager.Language.GetString("MergePanel.title" + tab);
    }
}
