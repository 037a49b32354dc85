/*
 * Shows one contact row: show or unshow fills the name label and keeps the role name and uid, and
 * a click on the row passes them to writePanel and hides mailContacts.
 */
using UnityEngine;

public class ContactsScrollItem : BaseMonoBehaviour

{
    public FirendData.FirendInfo _info;

    public UILabel nameTxt;

    public Wow3EmailContactsPanel mailContacts;
    public Wow3EmailWritePanel writePanel;
    string roleName;
    string _uid;


    // Use this for initialization
    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = this.onClick;
    }


    public void show(WorldWarData.GetContactInfo info)
    {
        gameObject.SetActive(true);
        roleName = info.role_name;
        _uid = info.uid;
        nameTxt.text = info.role_name;
    }


    /// <summary>
    /// Fills the row the same way as show, but from an alliance member record.
    /// </summary>
    public void unshow(WorldWarData.AllianceMemberInfo info)
    {
        gameObject.SetActive(true);
        roleName = info.role_name;
        _uid = info.uid;
        nameTxt.text = info.role_name;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == gameObject)
        {
            writePanel.showServerInfo(roleName, _uid, 1);
            mailContacts.gameObject.SetActive(false);
        }

    }

}
