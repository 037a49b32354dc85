/// <summary>
/// The bar above the world map that the chat opens under.
/// </summary>
public class Wow3MainUpPanel : BaseMonoBehaviour
{
}
