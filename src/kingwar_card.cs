/// <summary>
/// A row of the kingwar_card table: a king war event card, keyed by its id.
/// </summary>
public class kingwar_card
{
    public string tips_des;
    //1削弱 0加成
    public int debuff;
    public int point;
}
