/// <summary>
/// A row of the new_equip_bonus table: a set bonus of a class's equipment, keyed by its id;
/// a higher id is a higher tier.
/// </summary>
public class new_equip_bonus
{
    public int id;
    //英雄经验加成（百分比）
    public int bonus_rate;
    public string desc;
}
