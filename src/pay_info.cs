/// <summary>
/// A row of the pay_info table: a real-money purchase, its price in yuan and its name.
/// </summary>
public class pay_info
{
    public int id;
    public int price;
    public string name;
}
