/// <summary>
/// A row of the equip_index table: one equipment slot of a hero class, in slot order by id.
/// </summary>
public class equip_index
{
    public int id;
    //职业（武器类型）1..5
    public int type;
    public string equip_type;
}
