/*
 * Shows the guild. Each time it is enabled it requests Union_getinfo; the reply is stored in the
 * knight data, and the notice and member rows are rebuilt from it. The edit button opens the child
 * edit panel on top. The duel and close buttons hide this panel and go to the guild duel or the
 * index screen.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// The guild screen: the notice and the members (Union_getinfo), the settings editor and the way
/// to the guild tournament.
/// </summary>
public class KnightPanel : BaseMonoBehaviour
{
    public UILabel noticeTxt;
    public UIGrid grid;
    public GameObject memberItem;
    public GameObject editBtn;
    public GameObject duelBtn;
    public GameObject closeBtn;

    private KnightEditPanel editPanel;

    void Awake()
    {
        // The template row is hidden so that only its copies show.
        memberItem.SetActive(false);
        GameObject edit = transform.Find("KnightEditPanel").gameObject;
        edit.SetActive(false);
        editPanel = edit.GetComponent<KnightEditPanel>();
        UIEventListener.Get(editBtn).onClick = onClick;
        UIEventListener.Get(duelBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void OnEnable()
    {
        // Added on every enable and removed on disable, so each opening refreshes the list once.
        Socket.addCallBack(CMD.Union_getinfo, onInfo);
        Socket.Send(CMD.Union_getinfo);
    }

    void OnDisable()
    {
        Socket.removeCallBack(CMD.Union_getinfo, onInfo);
    }

    void onInfo(JsonData msg)
    {
        Data.knight.initInfo(msg["data"]);
        noticeTxt.text = Data.knight.notice;
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            // DestroyImmediate removes the old rows at once, so Reposition below lays out only the
            // new ones.
            DestroyImmediate(grid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < Data.knight.memberList.Count; i++)
        {
            GameObject item = NGUITools.AddChild(grid.gameObject, memberItem);
            item.GetComponent<KnightFormationItem>().show(Data.knight.memberList[i]);
        }
        grid.Reposition();
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == editBtn)
        {
            editPanel.gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            if (go == duelBtn)
            {
                main.showKnightDuelPanel();
            }
            else
            {
                main.showIndexPanel();
            }
        }
    }
}
