using System;
using UnityEngine;

/// <summary>
/// The game-wide manager kept across stages: strings, the login message, the channel SDK's login
/// and payment, and the role's clock.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum Gender
    {
        reyun_m,
        reyun_f,
        reyun_o
    }

    public Language Language = new Language();
    public LoginMsg loginMsg = new LoginMsg();

    void Awake()
    {
        InvokeRepeating("tick", 1f, 1f);
    }

    private void tick()
    {
        if (DataManager.Instance.role.local_time > 0)
        {
            DataManager.Instance.role.local_time++;
        }
    }

    /// <summary>
    /// Signs in through the channel SDK; callBack gets the channel and the user name.
    /// </summary>
    public void login(string userName, Action<string, string> callBack)
    {
        BralezaSDK.instance.Login(userName, (channel, name) =>
        {
            loginMsg.userName = name;
            loginMsg.channel = channel;
            callBack(channel, name);
        });
    }

    /// <summary>
    /// Pays through the channel SDK; an unpaid answer shows a tip.
    /// </summary>
    public void pay(int price, string name, object info)
    {
        BralezaSDK.instance.Pay(price, name, paid =>
        {
            if (!paid)
            {
                Tip.Instance.show(Language.GetString("PayFail"));
            }
        });
    }

    /// <summary>
    /// Reports the login to the channel's statistics.
    /// </summary>
    public void Game_Login(string uid, Gender gender, string age, string serverId, int level, string roleName)
    {
        Debuger.Log(string.Format("Game_Login {0} {1} {2} {3} {4} {5}", uid, gender, age, serverId, level, roleName));
    }

    public void exit()
    {
        Application.Quit();
    }
}
