using UnityEngine;

/// <summary>
/// A MonoBehaviour with one instance: instance finds the one in the scene or makes a GameObject
/// for it. Init runs once when the instance comes up, ReleaseResources when it is destroyed.
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    private bool isInitialized;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            _instance.InitOnce();
            return _instance;
        }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = (T)this;
        }
        if (_instance == this)
        {
            InitOnce();
        }
    }

    private void InitOnce()
    {
        if (isInitialized)
        {
            return;
        }
        isInitialized = true;
        Init();
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            ReleaseResources();
            _instance = null;
        }
    }

    protected virtual void Init()
    {
    }

    protected virtual void ReleaseResources()
    {
    }
}
