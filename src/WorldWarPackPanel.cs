/*
 * Binds four tab buttons under btnGrid and a title label once, guarded by initAwake. Each tab
 * click goes to one handler that plays the click sound and then compares the sender with each
 * stored tab in order.
 */
using UnityEngine;
public class WorldWarPackPanel : BaseMonoBehaviour
{
    GameObject tabBtn1;
    GameObject tabBtn2;
    GameObject tabBtn3;
    GameObject tabBtn4;
    UILabel title;
    /// <summary>
    /// Set after InitPanel so that a second Awake call skips the Find lookups and the listener
    /// setup.
    /// </summary>
    bool initAwake = false;
    private void Awake()
    {
        if (initAwake)
        {
            return;
        }
        InitPanel();
        initAwake = true;
    }
    void InitPanel()
    {
        tabBtn1 = transform.Find("btnGrid/tabBtn1").gameObject;
        tabBtn2 = transform.Find("btnGrid/tabBtn2").gameObject;
        tabBtn3 = transform.Find("btnGrid/tabBtn3").gameObject;
        tabBtn4 = transform.Find("btnGrid/tabBtn4").gameObject;
        title = transform.Find("title").GetComponent<UILabel>();
        UIEventListener.Get(tabBtn1).onClick = onMouseClick;
        UIEventListener.Get(tabBtn2).onClick = onMouseClick;
        UIEventListener.Get(tabBtn3).onClick = onMouseClick;
        UIEventListener.Get(tabBtn4).onClick = onMouseClick;
    }

    /// <summary>
    /// The buttons are matched by reference against the stored tabs, so InitPanel must have run
    /// before any click arrives.
    /// </summary>
    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == tabBtn1)
        {
          
        }
        else if (go == tabBtn2)
        {
          
        }
        else if (go == tabBtn3)
        {
         
        }
        else if (go == tabBtn4)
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
    public void show()
    {
        
    }

}
