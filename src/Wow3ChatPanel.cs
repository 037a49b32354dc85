/// <summary>
/// The world-war chat, opened with a text ready to send.
/// </summary>
public class Wow3ChatPanel : BaseMonoBehaviour
{
    public UIInput input;

    public void show(Wow3MainUpPanel up, string text)
    {
        input.value = text;
        gameObject.SetActive(true);
    }
}
