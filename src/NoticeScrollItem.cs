/// <summary>
/// The body of one notice.
/// </summary>
public class NoticeScrollItem : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel contentTxt;

    public void show(NoticeList notice)
    {
        titleTxt.text = notice.title;
        contentTxt.text = notice.content;
    }
}
