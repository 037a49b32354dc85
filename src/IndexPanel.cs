/// <summary>
/// The main menu of the Index stage.
/// </summary>
public class IndexPanel : BaseMonoBehaviour
{
}
