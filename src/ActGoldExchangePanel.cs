/// <summary>
/// The exchange shop of the gold welfare event, switched on by its button.
/// </summary>
public class ActGoldExchangePanel : BaseMonoBehaviour
{
}
