/*
 * Lists the alliance members from Data.worldWar.memberList. Awake finds the editPanel child and
 * hides it. The return button hides this panel and calls panel.applyshow. show rebuilds the whole
 * list each time it is called.
 */
using UnityEngine;

/// <summary>
/// The alliance's members, one Wow3UnionMemberItem a member, and the dialog that manages one.
/// </summary>
public class Wow3UnionMemberPanel : BaseMonoBehaviour
{
    public DynamicScrollView scrollView;
    public GameObject itemObject;
    public GameObject returnBtn;
    public Wow3UnionPanel panel;

    //管理中的成员
    public Wow3UnionMemberItem selectItem { get; set; }
    public Wow3UnionEditPanel editPanel { get; private set; }

    void Awake()
    {
        editPanel = transform.Find("editPanel").GetComponent<Wow3UnionEditPanel>();
        editPanel.gameObject.SetActive(false);
        UIEventListener.Get(returnBtn).onClick = delegate (GameObject go)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            gameObject.SetActive(false);
            panel.applyshow();
        };
    }

    public void show()
    {
        gameObject.SetActive(true);
        // The old rows are removed first, so calling show again does not add duplicate rows.
        scrollView.removeItems();
        foreach (WorldWarData.AllianceMemberInfo info in Data.worldWar.memberList)
        {
            scrollView.addChild(itemObject).GetComponent<Wow3UnionMemberItem>().show(info);
        }
        // Repositioning runs once, after all rows are added, to lay them out.
        scrollView.Reposition();
    }
}
