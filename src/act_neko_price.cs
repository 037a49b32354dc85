/// <summary>
/// A row of the act_neko_price table, keyed by the paid knock's number: its gem price.
/// </summary>
public class act_neko_price
{
    public int id;
    public string price;
}
