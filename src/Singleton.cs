using UnityEngine;

public class Singleton<T> : MonoBehaviour where T:MonoBehaviour
{
    public static T Instance { get; private set; }

    /// <summary>
    /// A second instance destroys only this component, not its GameObject, and skips AfterAwake.
    /// The first one to wake keeps Instance.
    /// </summary>
    protected virtual void Awake()
    {
        if (Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance = this as T;
        AfterAwake();
    }

    /*
     * Must be overriden to get dependency order to work correctly.
     * See https://docs.unity3d.com/Manual/ExecutionOrder.html.
     */
    protected virtual void AfterAwake()
    {
    }
}
