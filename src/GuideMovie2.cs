/// <summary>
/// The second guide movie; it plays like the first, from its own prefab.
/// </summary>
public class GuideMovie2 : GuideMovie1
{
}
