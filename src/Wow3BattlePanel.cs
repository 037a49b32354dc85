/// <summary>
/// Sending an army to a tile: attack, garrison, farm or move, as the type says.
/// </summary>
public class Wow3BattlePanel : BaseMonoBehaviour
{
    public WorldWarData.TileInfo tileInfo;
    public wow_personal_building_info resInfo;
    //1、2、12攻打 5迎击 6种植 10移动 16驻防
    public int type;

    public void show(WorldWarData.TileInfo info, wow_personal_building_info res, int battleType)
    {
        tileInfo = info;
        resInfo = res;
        type = battleType;
        gameObject.SetActive(true);
    }
}
