/// <summary>
/// The target tabs of the gold welfare event; one panel shows page 1 or page 2.
/// </summary>
public class ActGoldAimPanel : BaseMonoBehaviour
{
    public void show(int page)
    {
        gameObject.SetActive(true);
    }
}
