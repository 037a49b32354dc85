/*
 * Looks up nine labels once in Awake: four under the sprite child and five directly under the
 * panel. show only activates the GameObject.
 */
using UnityEngine;

public class WorldWarMemberlistPanel : BaseMonoBehaviour
{
    UILabel Txt1;
    UILabel Txt2;
    UILabel Txt3;
    UILabel Txt4;
    UILabel Text1;
    UILabel Text2;
    UILabel Text3;
    UILabel titleTxt;
    UILabel promptTxt;
    private setting_info arena_balance_time;
    private void Awake()
    {
        InitPanel();
    }
    void InitPanel()
    {
        Txt1 = transform.Find("sprite/Txt1").GetComponent<UILabel>();
        Txt2 = transform.Find("sprite/Txt2").GetComponent<UILabel>();
        Txt3 = transform.Find("sprite/Txt3").GetComponent<UILabel>();
        Txt4 = transform.Find("sprite/Txt4").GetComponent<UILabel>();
        Text1 = transform.Find("Text1").GetComponent<UILabel>();
        Text2 = transform.Find("Text2").GetComponent<UILabel>();
        Text3 = transform.Find("Text3").GetComponent<UILabel>();
        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        promptTxt = transform.Find("promptTxt").GetComponent<UILabel>();
    }
    void onMouseClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
    }
    public void OnDisable()
    {
       
    }
    /// <summary>
    /// The first activation is what runs Awake, so the label fields are filled only once the panel
    /// has been active, either from this call or from before.
    /// </summary>
    public void show()
    {
        this.gameObject.SetActive(true);
    }
}
