public class EquipData : BaseData
{
}
