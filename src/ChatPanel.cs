/// <summary>
/// The chat box of the Index stage; the guide hides it while it shows.
/// </summary>
public class ChatPanel : BaseMonoBehaviour
{
}
