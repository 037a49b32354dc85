/*
 * Hosts three sub-panels (pack, resources and shop), a close button and a column of return
 * buttons. show makes the panel visible, hides all three sub-panels and then opens only the one
 * chosen by type. Child references are looked up once in Awake, and every button click goes to a
 * single handler that compares the sender against the stored buttons. Closing deactivates the
 * panel's GameObject.
 */
using UnityEngine;

public class WorldWarMarchPanel : BaseMonoBehaviour
{
    GameObject closeBtn;
    GameObject returnBtn1;
    GameObject returnBtn2;
    GameObject returnBtn3;
    UILabel Label1;
    UILabel Label2;
    UILabel Label3;
    UILabel Label4;
    WorldWarPackPanel packPanel;
    WorldWarResourcesPanel resourcesPanel;
    WorldWarShopPanel shopPanel;
    /// <summary>
    /// Last value passed to show; it starts at 1, which selects the pack sub-panel.
    /// </summary>
    int _type = 1;
    int finnishBackType;
    private void Awake()
    {
       InitPanel();
    }
    void InitPanel()
    {
        closeBtn = transform.Find("closeBtn").gameObject;
        returnBtn1 = transform.Find("ScrollView/btnGrid/returnBtn1").gameObject;
        returnBtn2 = transform.Find("ScrollView/btnGrid/returnBtn2").gameObject;
        returnBtn3 = transform.Find("ScrollView/btnGrid/returnBtn3").gameObject;
        Label1 = transform.Find("ScrollView/btnGrid/returnBtn1/Label").GetComponent<UILabel>();
        Label2 = transform.Find("ScrollView/btnGrid/returnBtn2/Label").GetComponent<UILabel>();
        Label3 = transform.Find("ScrollView/btnGrid/returnBtn3/Label").GetComponent<UILabel>();
        Label4 = transform.Find("ScrollView/btnGrid/returnBtn4/Label").GetComponent<UILabel>();
        packPanel = transform.Find("packPanel").GetComponent<WorldWarPackPanel>();
        resourcesPanel = transform.Find("resourcesPanel").GetComponent<WorldWarResourcesPanel>();
        shopPanel = transform.Find("shopPanel").GetComponent<WorldWarShopPanel>();
        // All buttons share one handler, which tells them apart by reference, so each button must
        // be stored before it is registered here.
        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(returnBtn1).onClick = onMouseClick;
        UIEventListener.Get(returnBtn2).onClick = onMouseClick;
        UIEventListener.Get(returnBtn3).onClick = onMouseClick;
    }
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            this.gameObject.SetActive(false);
        }
        else if (go == returnBtn1)
        {
        }
        else if (go == returnBtn2)
        {
        }
        else if (go == returnBtn3)
        {
        }
    }

    public void OnEnable()
    {
        if(Socket)
        {
           
        }
    }
    public void OnDisable()
    {
       
    }
    /// <summary>
    /// Hiding all three sub-panels first leaves at most one active after the switch; for example,
    /// show(2) hides all three and then calls resourcesPanel.show(). A type outside 1 to 3 leaves
    /// every sub-panel hidden while the panel itself stays shown.
    /// </summary>
    public void show(int type)
    {
        // If the panel has not been active before, this activation lets Unity run Awake before the
        // sub-panel fields are used below.
        this.gameObject.SetActive(true);
        _type = type;
        packPanel.gameObject.SetActive(false);
        resourcesPanel.gameObject.SetActive(false);
        shopPanel.gameObject.SetActive(false);
        switch (_type)
        {
            case 1:
                packPanel.show();
                break;
            case 2:
                resourcesPanel.show();
                break;
            case 3:
                shopPanel.show();
                break;
            default:
                break;
        }
    }

}
