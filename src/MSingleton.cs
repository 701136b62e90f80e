/*
 * Base class giving each subclass T its own static Instance: the first component of type T to run
 * Awake. Reading Instance before that logs a warning and returns null.
 */
using UnityEngine;

public class MSingleton<T> : MonoBehaviour where T : MSingleton<T>
{
    private static MSingleton<T> _Instance;

    public static T Instance
    {
        get
        {
            if (object.ReferenceEquals(_Instance, null))
            {
                Debug.LogWarning(typeof(T).Name + " forget addComponent ? /// get _instance before this.awake? /// forge base.awake ? ");
                return null;
            }
            return _Instance as T;
        }
    }

    /// <summary>
    /// Overrides must call base.Awake, or Instance stays null.
    /// </summary>
    protected virtual void Awake()
    {
        if (object.ReferenceEquals(_Instance, null))
        {
            _Instance = this;
        }
    }
}
