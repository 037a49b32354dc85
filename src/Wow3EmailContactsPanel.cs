using System.Collections.Generic;

/// <summary>
/// The contact list of the mail panel: tapping a contact addresses the mail to them and closes the
/// list.
/// </summary>
public class Wow3EmailContactsPanel : BaseMonoBehaviour
{
    ContactsScrollView list;

    void Awake()
    {
        list = transform.Find("ScrollView").GetComponent<ContactsScrollView>();
    }

    public void show(List<WorldWarData.GetContactInfo> contacts, Wow3EmailWritePanel writePanel)
    {
        gameObject.SetActive(true);
        list.removeItems();
        for (int i = 0; i < contacts.Count; i++)
        {
            list.addItem(contacts[i], writePanel);
        }
        list.Reposition();
    }
}
