/*
 * Dialog for creating a new alliance by name. The confirm button sends WorldWar_createAlliance
 * with the input text. The apply panel's onCreate callback then calls allid, which stores that
 * same text as the alliance id, closes both panels and opens the union panel. Before sending, the
 * dialog assigns itself to panel.buildPanel, so the callback reaches this instance.
 */
using UnityEngine;
using LitJson;

public class Wow3UnionBuildPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIInput inputTxt;
    public GameObject orangeBtn;
    public UILabel reqTxt;
    public UILabel freeTxt;

    private UILabel titleTxt;
    private UILabel txt1;
    private UILabel orangeBtnTxt;

    public Wow3UnionApplyPanel panel;
    
    void Awake()
    {
        titleTxt = transform.Find("Sprite/Label").GetComponent<UILabel>();
        txt1 = transform.Find("bg/txt").GetComponent<UILabel>();
        orangeBtnTxt = orangeBtn.transform.Find("Label").GetComponent<UILabel>();

        titleTxt.text = Manager.Language.GetString("Wow3UnionBuildPanel.titleTxt");
        txt1.text = Manager.Language.GetString("Wow3UnionBuildPanel.txt1");
        orangeBtnTxt.text = Manager.Language.GetString("Wow3UnionBuildPanel.orangeBtnTxt");

        UIEventListener.Get(orangeBtn).onClick = onClick;
        // On submit, text longer than six characters is cut to its first six, so "abcdefgh"
        // becomes "abcdef". Clicking orangeBtn reads inputTxt.value as it currently stands.
        EventDelegate.Add(inputTxt.onSubmit, () =>
        {
            if (inputTxt.value.Length > 6)
            {
                inputTxt.value = inputTxt.value.Substring(0, 6);
            }
        });
        UIEventListener.Get(closeBtn).onClick = onClick;
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == orangeBtn)
        {
            panel.buildPanel = this;
            JsonData data = new JsonData();
            data["name"] = inputTxt.value;
            Socket.Send(CMD.WorldWar_createAlliance, data);
         }
        else if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }
    public void show()
    {
        gameObject.SetActive(true);
        
    }

    public void allid()
    {
        // Reads inputTxt.value when the reply arrives, so the field must still hold the name that
        // was sent.
        Data.worldWar.alliance_id = inputTxt.value;
        gameObject.SetActive(false);
        panel.gameObject.SetActive(false);
        main.showWow3UnionPanel("");
    }

}
