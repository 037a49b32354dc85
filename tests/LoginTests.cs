using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    [Fact]
    public void EnteringTheShownServerLogsInReadsTheCacheAndTheRoleAndStartsTheIndexStage()
    {
        LoginToIndex();
        Assert.Equal("Role_logins", server.Received.Last().Key);
        Assert.True(Res.hasCache);
        Assert.NotNull(Cache.ErrorCodeList[1]);
        Assert.Equal("玩家一号", Data.role.role_name);
        Assert.Equal(1765700000, Data.role.local_time);
        Assert.Contains(server.HttpRequests, p => p.StartsWith("/Tool_Stat/up/channel/test/"));
    }
}
