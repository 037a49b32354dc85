using UnityEngine;

/// <summary>
/// The rune screen: the upgrade list or the breakdown, one at a time.
/// </summary>
public class RunePanel : BaseMonoBehaviour
{
    public GameObject devBtn;
    public GameObject decBtn;
    public GameObject returnBtn;
    public RuneDevPanel devPanel;
    public RuneDecPanel decPanel;

    void Awake()
    {
        UIEventListener.Get(devBtn).onClick = onClick;
        UIEventListener.Get(decBtn).onClick = onClick;
        UIEventListener.Get(returnBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == devBtn)
        {
            show(0);
        }
        else if (go == decBtn)
        {
            show(1);
        }
        else
        {
            gameObject.SetActive(false);
            main.showIndexPanel();
        }
    }

    /// <summary>
    /// tab 0 is the upgrade list, 1 the breakdown.
    /// </summary>
    public void show(int tab)
    {
        devPanel.gameObject.SetActive(tab == 0);
        decPanel.gameObject.SetActive(tab == 1);
        if (tab == 0)
        {
            devPanel.show();
        }
        else
        {
            decPanel.show();
        }
    }
}
