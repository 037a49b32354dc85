/*
 * Lets a new account pick a role name. show keeps the account name and pre-fills the input with
 * it. The button sends a register request with that account name, the typed role name and mode 1,
 * then destroys the panel.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Names the new account's role; the login reply that follows takes the game on.
/// </summary>
public class CreatePanel : BaseMonoBehaviour
{
    public UIInput nameInput;
    public GameObject createBtn;

    private string userName;

    void Awake()
    {
        UIEventListener.Get(createBtn).onClick = onClick;
    }

    public void show(string userName)
    {
        this.userName = userName;
        gameObject.SetActive(true);
        nameInput.value = userName;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // An empty name only shows a tip, and the panel stays open for another try.
        if (string.IsNullOrEmpty(nameInput.value))
        {
            Tip.show(Manager.Language.GetString("CreatePanel.empty"));
            return;
        }
        RegisterMsg msg = new RegisterMsg
        {
            userName = userName,
            roleName = nameInput.value,
            mode = 1
        };
        Socket.Send(CMD.Role_logins, JsonMapper.ToObject(JsonMapper.ToJson(msg)));
        Destroy(gameObject);
    }
}
