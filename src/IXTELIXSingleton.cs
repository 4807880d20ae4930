using UnityEngine;

/// <summary>
/// Base of the scene managers that exist once. Instance returns the component of type T that is
/// in the scene, or creates a GameObject named after T carrying it when there is none. A manager
/// whose doNotDestroy is set (in the inspector, or by its own Awake) is kept across scene loads.
/// </summary>
public class IXTELIXSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// When set, the object of the instance survives scene loads (DontDestroyOnLoad).
    /// </summary>
    public bool doNotDestroy;

    private static T mInstance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a manager of an unloaded scene is
            // looked up again.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
                if (mInstance == null)
                {
                    GameObject t_Object = new GameObject(typeof(T).Name);
                    // AddComponent runs Awake, where the manager may already ask for Instance; it
                    // then finds the component that is being added.
                    T t_Added = t_Object.AddComponent<T>();
                    if (mInstance == null)
                    {
                        mInstance = t_Added;
                    }
                }
                IXTELIXSingleton<T> t_Singleton = mInstance as IXTELIXSingleton<T>;
                if (t_Singleton != null && t_Singleton.doNotDestroy)
                {
                    DontDestroyOnLoad(mInstance.gameObject);
                }
            }
            return mInstance;
        }
    }
}
