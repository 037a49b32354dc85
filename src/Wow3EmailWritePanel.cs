using UnityEngine;

/// <summary>
/// Writes a mail to a player.
/// </summary>
public class Wow3EmailWritePanel : BaseMonoBehaviour
{
    UILabel nameTxt;

    void Awake()
    {
        nameTxt = transform.Find("nameTxt").GetComponent<UILabel>();
    }

    /// <summary>
    /// Opens the mail to the named player.
    /// </summary>
    public void showServerInfo(string name, string uid, int type)
    {
        gameObject.SetActive(true);
        nameTxt.text = name;
    }
}
