/*
 * Shows the details of one tile. show receives a WorldWarData.TileInfo and keeps it for the button
 * handlers. Awake binds five buttons and thirteen labels, and every click goes to one handler. The
 * details button opens the player info panel for the tile's uid, and the spy button sends the
 * tile's x and y under the WorldWar_spy command. The handler reads the stored tile, so show must
 * be called before any button is clicked.
 */
using LitJson;
using UnityEngine;

public class WorldWarOtherPanel : BaseMonoBehaviour
{
    GameObject closeBtn;
    GameObject detailsBtn;
    GameObject spyBtn;
    GameObject okBtn;
    GameObject screenOpenBtn;
    UILabel nameTxt;
    UILabel occupyTxt;
    UILabel surplusTxt;
    UILabel efficiTxt;
    UILabel profitTxt1;
    UILabel profitTxt2;
    UILabel detailTxt;
    UILabel spylTxt;
    UILabel attackTxt;
    UILabel numberTxt;
    UILabel timeTxt;
    UILabel gradeTxt;
    UILabel newsTxt;
    /// <summary>
    /// Set only by show, and read by the details, spy and ok branches of the click handler.
    /// </summary>
    WorldWarData.TileInfo info;
    private void Awake()
    {
        InitPanel();
    }
    void InitPanel()
    {
        closeBtn = transform.Find("closeBtn").gameObject;
        detailsBtn = transform.Find("detailsBtn").gameObject;
        spyBtn = transform.Find("spyBtn").gameObject;
        okBtn = transform.Find("okBtn").gameObject;
        screenOpenBtn = transform.Find("screenOpenBtn").gameObject;
        nameTxt = transform.Find("occupyTxt/nameTxt").GetComponent<UILabel>();
        occupyTxt = transform.Find("occupyTxt").GetComponent<UILabel>();
        surplusTxt = transform.Find("surplusTxt").GetComponent<UILabel>();
        efficiTxt = transform.Find("efficiTxt").GetComponent<UILabel>();
        profitTxt1 = transform.Find("profitTxt1").GetComponent<UILabel>();
        profitTxt2 = transform.Find("profitTxt2").GetComponent<UILabel>();
        detailTxt = transform.Find("detailsBtn/detailTxt").GetComponent<UILabel>();
        spylTxt = transform.Find("spyBtn/spylTxt").GetComponent<UILabel>();
        attackTxt = transform.Find("okBtn/attackTxt").GetComponent<UILabel>();
        numberTxt = transform.Find("surplusTxt/numberTxt").GetComponent<UILabel>();
        timeTxt = transform.Find("efficiTxt/timeTxt").GetComponent<UILabel>();
        gradeTxt = transform.Find("Sprite/gradeTxt").GetComponent<UILabel>();
        newsTxt = transform.Find("screenOpenBtn/newsTxt").GetComponent<UILabel>();
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(detailsBtn).onClick = onMouseClick;
        UIEventListener.Get(spyBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
        UIEventListener.Get(screenOpenBtn).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            this.gameObject.SetActive(false);

        }
        else if (go == detailsBtn)
        {
            main.showPlayerInfoPanel(info.uid);
        }
        else if (go == spyBtn)
        {
            // A new JsonData is built on each click, holding the keys "x" and "y" with the tile
            // coordinates; the third argument to Socket.Send is null.
            JsonData data = new JsonData();
            data["x"] = info.x;
            data["y"] = info.y;
            Socket.Send(CMD.WorldWar_spy, data, null);
        }
        else if (go == okBtn)
        {
            JsonData data = new JsonData();
            data["x"] = info.x;
            data["y"] = info.y;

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
    /// The tile is stored before activation, so if the panel was never active, Awake runs during
    /// SetActive with info already set.
    /// </summary>
    public void show(WorldWarData.TileInfo tileInfo)
    {
        info = tileInfo;
        this.gameObject.SetActive(true);
    }

}
