/*
 * Renders one city tile on the world map: InitPanel caches the child labels and sprites once, then
 * one of three entry points fills the name and picks the sprite. The three sources are a map
 * position, a moving player's info, or a fortress with an optional level number.
 */
using LitJson;
using UnityEngine;

public class WorldCity : BaseMonoBehaviour
{

    private UISprite citySp;
    private UILabel levelTxt;
    private UILabel shortTxt;
    private UISprite nameSp;
    private UISprite shortSp;
    private UILabel nameTxt;

    void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {

        levelTxt = transform.Find("levelTxt").GetComponent<UILabel>();
        shortTxt = transform.Find("shortTxt").GetComponent<UILabel>();
        nameSp = transform.Find("nameSp").GetComponent<UISprite>();
        shortSp = transform.Find("shortTxt/shortSp").GetComponent<UISprite>();
        nameTxt = transform.Find("nameTxt").GetComponent<UILabel>();
        citySp = transform.GetComponent<UISprite>();
        // The level label starts hidden, and only showFortress turns it on.
        levelTxt.gameObject.SetActive(false);
    }
    public void OnEnable()
    {
    }
    public void OnDisable()
    {
    }

    public void show(WorldWarData.PosInfo pos)
    {
        UISprite sp = transform.GetComponent<UISprite>();
        // The false branch is itself an assignment that sets flip to Nothing and yields that
        // value; only a building with horizontal == 1 mirrors the sprite.
        sp.flip = (pos.buildInfo != null && pos.buildInfo.horizontal == 1) ? UIBasicSprite.Flip.Horizontally : transform.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
        if (pos.buildInfo != null)
        {
            nameTxt.text = pos.buildInfo.name;
        }
        else
        {
            nameTxt.text = pos.city.uname;
        }
        // The name backdrop shows only when there is a name.
        nameSp.gameObject.SetActive(!string.IsNullOrEmpty(nameTxt.text));
        citySp.spriteName = getSign(pos.type);
        // MakePixelPerfect follows each sprite change so the sprite takes the size of its new
        // image.
        citySp.MakePixelPerfect();
    }

    /// <summary>
    /// 1.TILE_CITY 玩家繁华
    /// 2.TILE_BUILDING_SMALL 小型自定义地形
    /// 3.TILE_BUILDING_MIDDLE 小城市
    /// 4.TILE_BUILDING_LARGE 大城市
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private string getSign(string type)
    {
        // type arrives as a string, so each tile constant is converted with ToString before
        // comparing.
        if (type == WorldWarData.TILE_CITY.ToString())
        {
            return "mainCity";
        }
        else if (type == WorldWarData.TILE_BUILDING_SMALL.ToString())
        {
            return "barrier";
        }
        else if (type == WorldWarData.TILE_BUILDING_MIDDLE.ToString())
        {
            return "smallCity";
        }
        else if (type == WorldWarData.TILE_BUILDING_LARGE.ToString())
        {
            return "bigCity";
        }
        else
        {
            // Unrecognised types fall back to the player city sprite.
            return "mainCity";
        }
    }
    public void show(WorldWarData.moveInfo moveInfo)
    {
        nameTxt.text = moveInfo.role_name;
        citySp.spriteName = getSign(WorldWarData.TILE_CITY.ToString());
        citySp.MakePixelPerfect();
    }

    /// <summary>
    /// 显示关卡城市
    /// </summary>
    /// <param name="nameStr">关卡名称</param>
    /// <param name="count">等级文本显示的数量，大于0时显示</param>
    public void showFortress(string nameStr, int count)
    {
        citySp.spriteName = "Fortress";
        citySp.MakePixelPerfect();
        nameTxt.text = nameStr;
        levelTxt.gameObject.SetActive(count > 0?true:false);
        // The text is set even when count is 0; the label just stays hidden.
        levelTxt.text = count + string.Empty;
    }
}
