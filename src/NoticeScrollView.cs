/// <summary>
/// The scrolling area of the notice panel.
/// </summary>
public class NoticeScrollView : DynamicScrollView
{
}
