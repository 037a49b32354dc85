/*
 * Binds a close button, a screen-open button and ten labels in Awake. Both buttons go to one
 * handler that plays the click sound and writes the clicked GameObject to the console; show
 * activates the panel.
 */
using UnityEngine;

public class WorldWarOwnPanel : BaseMonoBehaviour
{
    GameObject closeBtn;
    GameObject screenOpenBtn;
    UILabel nameTxt;
    UILabel occupyTxt;
    UILabel surplusTxt;
    UILabel efficiTxt;
    UILabel profitTxt1;
    UILabel profitTxt2;
    UILabel numberTxt;
    UILabel timeTxt;
    UILabel gradeTxt;
    UILabel newsTxt;
    private void Awake()
    {
       InitPanel();
    }
    void InitPanel()
    {
        closeBtn = transform.Find("closeBtn").gameObject;
        screenOpenBtn = transform.Find("screenOpenBtn").gameObject;
        // Several labels sit under other widgets: the name under occupyTxt, the number under
        // surplusTxt, the time under efficiTxt and the grade under Sprite.
        nameTxt = transform.Find("occupyTxt/nameTxt").GetComponent<UILabel>();
        occupyTxt = transform.Find("occupyTxt").GetComponent<UILabel>();
        surplusTxt = transform.Find("surplusTxt").GetComponent<UILabel>();
        efficiTxt = transform.Find("efficiTxt").GetComponent<UILabel>();
        profitTxt1 = transform.Find("profitTxt1").GetComponent<UILabel>();
        profitTxt2 = transform.Find("profitTxt2").GetComponent<UILabel>();
        numberTxt = transform.Find("surplusTxt/numberTxt").GetComponent<UILabel>();
        timeTxt = transform.Find("efficiTxt/timeTxt").GetComponent<UILabel>();
        gradeTxt = transform.Find("Sprite/gradeTxt").GetComponent<UILabel>();
        newsTxt = transform.Find("screenOpenBtn/newsTxt").GetComponent<UILabel>();
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(screenOpenBtn).onClick = onMouseClick;
    }

    /// <summary>
    /// The buttons are told apart by reference, so the Find calls in InitPanel must run before any
    /// click arrives.
    /// </summary>
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
           Debug.Log(closeBtn);

        }
        else if (go == screenOpenBtn)
        {
            Debug.Log(screenOpenBtn);
        }
    }

    public void OnEnable()
    {
        
    }
    public void OnDisable()
    {
       
    }
    /// <summary>
    /// The first activation runs Awake, so the label fields become usable only after the panel has
    /// been shown or was already active.
    /// </summary>
    public void show( WorldWarData.TileInfo tileInfo)
    {
        this.gameObject.SetActive(true);
    }
}
