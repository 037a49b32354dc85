/// <summary>
/// The player's friends.
/// </summary>
public class FirendData : BaseData
{
    //一个好友
    public class FirendInfo
    {
    }
}
