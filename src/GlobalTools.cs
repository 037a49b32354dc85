using UnityEngine.SceneManagement;

/// <summary>
/// Build switches and the versions agreed with the server at login.
/// </summary>
public static class GlobalTools
{
    //版署版本，隐藏调试入口
    public static bool isBanshu = false;
    //调试登录：手输账号、渠道和地址
    public static bool GameDebug = false;
    public static bool HasShare = true;
    public static bool VIP = false;

    //本地客户端版本号
    public static long ClientTime;
    //服务端要求的客户端版本号
    public static long ClientVer;
    public static int CacheVer;
    public static string CacheUrl = string.Empty;

    /// <summary>
    /// Makes the game's managers that every stage needs; returns whether the stage may go on.
    /// </summary>
    public static bool GotoInitDate()
    {
        return UnitySingleton<GameManager>.Instance != null && GameSocket.Instance != null;
    }

    public static void GotoStage(string stage)
    {
        SceneManager.LoadScene(stage);
    }
}
