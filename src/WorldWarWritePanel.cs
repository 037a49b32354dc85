/*
 * Finds a write form's close and send buttons and its labels by child path on Awake. The close
 * button deactivates the panel, the send button only logs itself, and the enable and disable hooks
 * have no body.
 */
using UnityEngine;

public class WorldWarWritePanel : BaseMonoBehaviour {

    private GameObject closeBtn;
    private UILabel addTxt;
    private UILabel titleTxt;
    private UILabel modmaneTxt;
    private GameObject okBtn;
    private UILabel maneTxt;
    private UILabel msgTxt;
    private UILabel sendTxt;
    private UILabel nameTxt;

    // Use this for initialization
    void Awake () {
        InitPanel();
    }
    void InitPanel()
    {
        closeBtn = transform.Find("closeBtn").gameObject;
        addTxt = transform.Find("addTxt").GetComponent<UILabel>();
        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        modmaneTxt = transform.Find("modmaneTxt").GetComponent<UILabel>();
        okBtn = transform.Find("okBtn").gameObject;
        // Some labels sit under other objects, so their paths name the parent: maneTxt under
        // addTxt, msgTxt under titleTxt and sendTxt under okBtn.
        maneTxt = transform.Find("addTxt/maneTxt").GetComponent<UILabel>();
        msgTxt = transform.Find("titleTxt/msgTxt").GetComponent<UILabel>();
        sendTxt = transform.Find("okBtn/sendTxt").GetComponent<UILabel>();
        nameTxt = transform.Find("Sprite/nameTxt").GetComponent<UILabel>();
        // Both buttons share onMouseClick, which compares the clicked object to choose the action.
        UIEventListener.Get(closeBtn).onClick = this.onMouseClick;
        UIEventListener.Get(okBtn).onClick = this.onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
        else if (go == okBtn)
        {
            Debug.Log(okBtn);
        }
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }
}
