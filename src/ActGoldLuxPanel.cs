/// <summary>
/// The luxury tab of the gold welfare event.
/// </summary>
public class ActGoldLuxPanel : BaseMonoBehaviour
{
    public void show()
    {
        gameObject.SetActive(true);
    }
}
