using UnityEngine;

/// <summary>
/// Base of the game's panels: the one socket, data manager, config cache and game manager, and
/// the Index stage's controller once it has loaded.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
    public static IndexMain main;

    public GameSocket Socket
    {
        get { return GameSocket.Instance; }
    }

    public DataManager Data
    {
        get { return DataManager.Instance; }
    }

    public CacheData Cache
    {
        get { return CacheData.Instance; }
        set { CacheData.Instance = value; }
    }

    public GameManager Manager
    {
        get { return UnitySingleton<GameManager>.Instance; }
    }

    public CMD CMD
    {
        get { return CMD.Instance; }
    }

    public Tip Tip
    {
        get { return Tip.Instance; }
    }

    public void Start()
    {
    }

    protected virtual void Awake()
    {
    }
}
