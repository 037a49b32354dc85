/// <summary>
/// A row of the hero_info table, keyed by the hero's id.
/// </summary>
public class hero_info
{
    public int id;
    public string name;
    public int quality;
    //资质
    public int appraise;
    //武器类型（兵种）
    public int weapon_type;
    public int job;
    public string model;
    //资质以外的分类（图鉴筛选）
    public int kind;
    //综合评分（图鉴排序）
    public int comprehensive;
    //开服第几天上线
    public int server_day;
    public int is_new;
    public int king_limit;
    //英雄卡道具
    public string hero_card;
    //天赐武器：类型（0 为没有）、名字和图标
    public int sp_weapon_type;
    public string weapon;
    public int sp_weapon_icon;
}
