/*
 * Looks up four resource labels, each with an add button, and five tip labels by child path on
 * Awake. All four add buttons share onClick, which only plays the click sound. show has no body,
 * so nothing here writes to the labels.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldWarUpPanel : BaseMonoBehaviour
{

    private UILabel resourceTxt1;
    private UILabel resourceTxt2;
    private UILabel resourceTxt3;
    private UILabel resourceTxt4;

    private GameObject addBtn1;
    private GameObject addBtn2;
    private GameObject addBtn3;
    private GameObject addBtn4;

    private UILabel tipTxt1;
    private UILabel tipTxt2;
    private UILabel tipTxt3;
    private UILabel tipTxt4;
    private UILabel tipTxt5;

    /// <summary>
    /// tipList holds the five tip labels in order, tipTxt1 through tipTxt5.
    /// </summary>
    private List<UILabel> tipList;

    public void Awake()
    {
        resourceTxt1 = transform.Find("resourceTxtList/resourceTxt1").GetComponent<UILabel>();
        resourceTxt2 = transform.Find("resourceTxtList/resourceTxt2").GetComponent<UILabel>();
        resourceTxt3 = transform.Find("resourceTxtList/resourceTxt3").GetComponent<UILabel>();
        resourceTxt4 = transform.Find("resourceTxtList/resourceTxt4").GetComponent<UILabel>();
        // Each button sits under its resource label, so its path includes the label name: addBtn1
        // lives under resourceTxt1.
        addBtn1 = transform.Find("resourceTxtList/resourceTxt1/addBtn1").gameObject;
        addBtn2 = transform.Find("resourceTxtList/resourceTxt2/addBtn2").gameObject;
        addBtn3 = transform.Find("resourceTxtList/resourceTxt3/addBtn3").gameObject;
        addBtn4 = transform.Find("resourceTxtList/resourceTxt4/addBtn4").gameObject;
        tipTxt1 = transform.Find("tipTxtList/tipTxt1").GetComponent<UILabel>();
        tipTxt2 = transform.Find("tipTxtList/tipTxt2").GetComponent<UILabel>();
        tipTxt3 = transform.Find("tipTxtList/tipTxt3").GetComponent<UILabel>();
        tipTxt4 = transform.Find("tipTxtList/tipTxt4").GetComponent<UILabel>();
        tipTxt5 = transform.Find("tipTxtList/tipTxt5").GetComponent<UILabel>();
        tipList = new List<UILabel>() { tipTxt1, tipTxt2, tipTxt3, tipTxt4, tipTxt5 };

        UIEventListener.Get(addBtn1).onClick = this.onClick;
        UIEventListener.Get(addBtn2).onClick = this.onClick;
        UIEventListener.Get(addBtn3).onClick = this.onClick;
        UIEventListener.Get(addBtn4).onClick = this.onClick;
    }

    /// <summary>
    /// The clicked object is not examined, so all four buttons behave alike.
    /// </summary>
    public void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
    }

    public void show()
    {
    }

}
