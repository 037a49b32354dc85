/*
 * Shows one icon-and-text line. Each of the four show methods sets a sprite name, either fixed or
 * taken from the item, and a text, then activates the object.
 */
using UnityEngine;

public class WorldWarMenuItem : BaseMonoBehaviour
{
    UISprite iconSp;
    UILabel getTxt;
    private void Awake()
    {
        InitPanel();
    }
    void InitPanel()
    {
        iconSp = transform.Find("iconSp").GetComponent<UISprite>();
        getTxt = transform.Find("getTxt").GetComponent<UILabel>();
    }

     public void OnEnable()
    {
       
    }
    public void OnDisable()
    {
       
    }
    /// <summary>
    /// The fields are written before SetActive(true), so Awake must already have run, which means
    /// the object has been active at least once.
    /// </summary>
    public void showRoleName(string nameStr)
    {
        iconSp.spriteName="Troops";
        getTxt.text=nameStr;
        this.gameObject.SetActive(true);
    }

     public void showAlliance(string nameStr)
    {
        iconSp.spriteName="banner_red";
        getTxt.text=nameStr;
        this.gameObject.SetActive(true);
    }
  
    public void showLevel(int level)
    {
        iconSp.spriteName="garrison";
        // The highlighted part uses NGUI colour tags, [ffff00] to open and [-] to close;
        // showLevel(5) ends the text with "Lv5".
        getTxt.text="[ffff00]守军强度[-] Lv"+level;
        this.gameObject.SetActive(true);
    }
    public void showRes(ItemInfo resInfo)
    {
        iconSp.spriteName = resInfo.baseInfo.icon;
        // For an item named Gold with num 20, the text reads "[ffff00]Gold[-] +20/h".
        getTxt.text="[ffff00]"+resInfo.baseInfo.name+"[-] +"+resInfo.num+"/h";
        this.gameObject.SetActive(true);
    }

}
