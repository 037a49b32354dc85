/// <summary>
/// The recharge screen.
/// </summary>
public class RechargePanel : BaseMonoBehaviour
{
    public void show()
    {
        gameObject.SetActive(true);
    }
}
