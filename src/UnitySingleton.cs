using UnityEngine;

/// <summary>
/// One component of type T on its own object, kept across stage loads and made on first use.
/// </summary>
public class UnitySingleton<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }
}
