/// <summary>
/// The world-war chat: one message of a channel.
/// </summary>
public class WorldWarChatData : BaseData
{
    public class WorldWarChatMsg
    {
        //频道
        public int type;
        public string text;
        public string server;
        public int city;
        public string alliance;
        public string role_name;
    }
}
