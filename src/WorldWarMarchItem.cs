/*
 * Fills one row of a march item list. show binds the child widgets on demand and passes type and
 * maxNum to the embedded slider. It then picks which of three action buttons is visible from the
 * item's kind, and writes the description, the item box and the quality-coloured name. Awake and
 * show share the initAwake flag, so the child lookups run only once, whichever of the two runs
 * first.
 */
using UnityEngine;

public class WorldWarMarchItem :BaseMonoBehaviour
{
    UILabel descTxt;
    GameObject buyBtn;
    GameObject lockBtn;
    GameObject useBtn;
    ItemBox itemBox;
    public WorldWarArmySlider _slider;
    UILabel nameTxt;
    /// <summary>
    /// Guards the lookups in Awake so that a call from show and Unity's own call to Awake do not
    /// both run them.
    /// </summary>
    bool initAwake = false;

    private void Awake()
    {
        if (initAwake)
        {
            return;
        }
        descTxt = transform.Find("descTxt").GetComponent<UILabel>();
        buyBtn = transform.Find("buyBtn").gameObject;
        lockBtn = transform.Find("lockBtn").gameObject;
        useBtn = transform.Find("useBtn").gameObject;
        itemBox = transform.Find("ItemBox").GetComponent<ItemBox>();
        _slider = transform.Find("sliderItem").GetComponent<WorldWarArmySlider>();
        nameTxt = transform.Find("ItemBox/nameTxt").GetComponent<UILabel>();
        initAwake = true;
    }

    void OnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == buyBtn)
        {
           
        }
        else if (go == lockBtn)
        {

        }
        else if (go == useBtn)
        {
           
        }
    }
    /// <summary>
    /// type and maxNum go unchanged to the slider, and maxNum is 0 when omitted.
    /// </summary>
    public void show(ItemInfo info ,int type,int  maxNum =0)
    {
        if (!initAwake)
        {
            Awake();
        }
       
        this.gameObject.SetActive(true);
        _slider.show(type, maxNum);
        // Kinds 11 and 12 show only the use button, 13 only the lock button and 14 only the buy
        // button; any other kind leaves all three buttons as they were.
        switch (info.baseInfo.kind)
        {
            case 11:
                useBtn.SetActive(true);
                buyBtn.SetActive(false);
                lockBtn.SetActive(false);
                break;
            case 12:
                useBtn.SetActive(true);
                buyBtn.SetActive(false);
                lockBtn.SetActive(false);
                break;
            case 13:
                useBtn.SetActive(false);
                buyBtn.SetActive(false);
                lockBtn.SetActive(true);
                break;
            case 14:
                useBtn.SetActive(false);
                buyBtn.SetActive(true);
                lockBtn.SetActive(false);
                break;

            default:
                break;
        }
        descTxt.text = info.baseInfo.desc;
        itemBox.show(info, true);
        // If itemBox.show writes to ItemBox/nameTxt, this later assignment replaces that text with
        // the name coloured by the item's quality.
        nameTxt.text = ItemConstants.getColorNameByQuality(info.baseInfo.name, info.quality);

    }
}
