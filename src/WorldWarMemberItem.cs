/*
 * Binds the widgets of one member row in Awake and sends clicks on its look icon and its button to
 * one handler that tells them apart by reference; show only activates the row.
 */
using UnityEngine;

public class WorldWarMemberItem : BaseMonoBehaviour
{
    UISprite icon;
    UILabel nameTxt;
    UILabel donateTxt;
    UILabel totalTxt;
    UILabel heroLv;
    UILabel appTxt;
    GameObject lookIcon;
    GameObject appBtn;
    /// <summary>
    /// Lets Awake be called by hand as well as by Unity without repeating the child lookups or the
    /// listener setup.
    /// </summary>
    bool initAwake = false;
    public void Awake()
    {
        if (initAwake)
        {
            return;
        }
        lookIcon = transform.Find("lookIcon").gameObject;
        appBtn = transform.Find("appBtn").gameObject;
        nameTxt = transform.Find("nameTxt").GetComponent<UILabel>();
        donateTxt = transform.Find("donateTxt").GetComponent<UILabel>();
        totalTxt = transform.Find("totalTxt").GetComponent<UILabel>();
        heroLv = transform.Find("heroLv").GetComponent<UILabel>();
        appTxt = transform.Find("appBtn/appTxt").GetComponent<UILabel>();
        icon = transform.Find("icon").GetComponent<UISprite>();
        UIEventListener.Get(lookIcon).onClick = onClick;
        UIEventListener.Get(appBtn).onClick = onClick;
        initAwake = true;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == lookIcon)
        {

        }
        else if (go == appBtn)
        {

        }
    }
    public void show()
    {
        this.gameObject.SetActive(true);
    }
}
