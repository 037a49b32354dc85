/*
 * Binds four select buttons under btnGrid2, their labels and a title label in Awake. One handler
 * compares the clicked object against each button in turn and writes the matching button to the
 * Unity console.
 */
using UnityEngine;

public class WorldWarMilitaryPanel : BaseMonoBehaviour
{
    GameObject SelectBtn1;
    GameObject SelectBtn2;
    GameObject SelectBtn3;
    GameObject SelectBtn4;
    UILabel SelectTxt1;
    UILabel SelectTxt2;
    UILabel SelectTxt3;
    UILabel SelectTxt4;
    UILabel titleTxt;
    private void Awake()
    {
        InitPanel();
    }
    void InitPanel()
    {
        SelectBtn1 = transform.Find("btnGrid2/SelectBtn1").gameObject;
        SelectBtn2 = transform.Find("btnGrid2/SelectBtn2").gameObject;
        SelectBtn3 = transform.Find("btnGrid2/SelectBtn3").gameObject;
        SelectBtn4 = transform.Find("btnGrid2/SelectBtn4").gameObject;
        SelectTxt1 = transform.Find("btnGrid2/SelectBtn1/SelectTxt1").GetComponent<UILabel>();
        SelectTxt2 = transform.Find("btnGrid2/SelectBtn2/SelectTxt2").GetComponent<UILabel>();
        SelectTxt3 = transform.Find("btnGrid2/SelectBtn3/SelectTxt3").GetComponent<UILabel>();
        SelectTxt4 = transform.Find("btnGrid2/SelectBtn4/SelectTxt4").GetComponent<UILabel>();
        titleTxt = transform.Find("titleTxt").GetComponent<UILabel>();
        // All four buttons share onMouseClick, which relies on reference equality with the stored
        // fields, so the Find calls above must run first.
        UIEventListener.Get(SelectBtn1).onClick = onMouseClick;
        UIEventListener.Get(SelectBtn2).onClick = onMouseClick;
        UIEventListener.Get(SelectBtn3).onClick = onMouseClick;
        UIEventListener.Get(SelectBtn4).onClick = onMouseClick;
    }
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The if-else chain stops at the first match; a GameObject that matches none of the four
        // only plays the click sound.
        if (go == SelectBtn1)
        {
            Debug.Log(SelectBtn1);
        }
        else if (go == SelectBtn2)
        {
            Debug.Log(SelectBtn2);
        }
        else if (go == SelectBtn3)
        {
            Debug.Log(SelectBtn3);
        }
        else if (go == SelectBtn4)
        {
            Debug.Log(SelectBtn4);
        }
    }

    public void OnEnable()
    {
       
    }
    public void OnDisable()
    {
      
    }
}
