/*
 * Keeps one persistent manager object that owns the active camera and switches it between Vuforia,
 * Torravo and a plain camera. Callers go through the static Instance, which creates the manager on
 * first use. The AR choice lives in a static field, so it outlives any single manager. Setting
 * ARSystem destroys the current camera, instantiates the matching Resources prefab, keeps it
 * across scene loads and raises OnARSystemChange.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Предоставляет унифицированный интерфейс управления камерой.
/// </summary>
public class CamManager : MonoBehaviour
{
    /// <summary>
    /// Текущая инициализированная система дополненной реальности.
    /// </summary>
    public enum ARSystemType
    {
        NotInit,
        Off,
        Vuforia,
        Torravo
    }

    private static CamManager instance;
    public ARSystemType InitARSystem;

    private static GameObject CameraGameObject;

    public static float DepthScale = 1.0f;

    private static ARSystemType arSystem = ARSystemType.NotInit;

    /// <summary>
    /// Starts with an empty handler, so it can be invoked without a null check. Subscribers run
    /// after the new camera exists and arSystem holds the new value.
    /// </summary>
    public static event Action OnARSystemChange = () => { };

    /// <summary>
    /// Reading it goes through Instance, so it may create the manager. It reports false for Off and
    /// NotInit; otherwise it asks the active AR library whether it has finished starting.
    /// </summary>
    public static bool ARInitialized
    {
        get
        {
            if (Instance.ARSystem == ARSystemType.Vuforia)
            {
                return Vuforia.QCARManager.Instance.Initialized;
            }

            if (Instance.ARSystem == ARSystemType.Torravo)
            {
                return EVAugmentReality.instance.Initialized;
            }

            return false;
        }
    }

    public ARSystemType ARSystem
    {
        get
        {
            return arSystem;
        }
        set
        {
            // Assigning the current value does nothing, so the camera is not recreated.
            if (arSystem == value)
            {
                return;
            }
            // Both the tracked camera and the camera Unity reports as main are removed, so a scene
            // camera does not stay alongside the new one.
            Destroy(CameraGameObject);
            if (Camera.main != null)
            {
                Destroy(Camera.main.gameObject);
            }

            switch (value)
            {
                case ARSystemType.Vuforia:
                    // Vuforia is accepted only on iOS and Android players, and Torravo only on
                    // Windows and macOS players, which excludes the Editor. A throw happens after
                    // the old camera is destroyed, and arSystem keeps its previous value.
                    if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                    {
                        CameraGameObject = Instantiate(Resources.Load("ARCamera") as GameObject);
                        CameraGameObject.name = "ARCamera";
                    }
                    else
                    {
                        throw new ArgumentException("Vuforia support only Android and iOS. Current platform:" +
                                                    Application.platform);
                    }
                    break;
                case ARSystemType.Torravo:
                    if (Application.platform == RuntimePlatform.WindowsPlayer ||
                        Application.platform == RuntimePlatform.OSXPlayer)
                    {
                        CameraGameObject = Instantiate(Resources.Load("EVARCamera")) as GameObject;
                        CameraGameObject.name = "EVARCamera";
                    }
                    else
                    {
                        throw new ArgumentException("EV AR currently support only WindowsPlayer and OSXPlayer. Current platform:" + Application.platform);
                    }
                    break;
                case ARSystemType.Off:
                    CameraGameObject = Instantiate(Resources.Load("MainCamera") as GameObject);
                    CameraGameObject.name = "MainCamera";
                    break;
                // NotInit creates no camera, but the old one has still been destroyed above.
                case ARSystemType.NotInit:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("value", value, null);
            }


            DontDestroyOnLoad(CameraGameObject);
            arSystem = value;
            OnARSystemChange();
        }
    }

    /// <summary>
    /// Polls once per fixed update until an object named TextureBufferCamera appears, then logs its
    /// instance ID and keeps it across scene loads.
    /// </summary>
    private IEnumerator DontDestroyOnLoadTextureBufferCamera()
    {
        while (GameObject.Find("TextureBufferCamera") == null)
        {
            yield return new WaitForFixedUpdate();
        }
        Debug.Log(GameObject.Find("TextureBufferCamera").GetInstanceID());
        DontDestroyOnLoad(GameObject.Find("TextureBufferCamera"));
    }


    /// <summary>
    /// Lazily creates a persistent GameObject that carries the manager. AddComponent runs Awake at
    /// once, and Awake already stores the component in instance, so the assignment that follows
    /// stores the same object. The null check is repeated inside the lock so that two callers which
    /// both saw null create only one manager.
    /// </summary>
    public static CamManager Instance
    {
        get
        {
            if (instance == null)
            {
                lock (typeof(CamManager))
                {
                    if (instance == null)
                    {
                        GameObject managerObject = new GameObject();
                        managerObject.name = "ARManagerInstance";
                        instance = managerObject.AddComponent<CamManager>();
                        DontDestroyOnLoad(managerObject);
                    }
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Setting true always selects Torravo, so on iOS and Android it throws. Setting false selects
    /// Off.
    /// </summary>
    public static bool ARActive
    {
        get
        {
            return Instance.ARSystem == ARSystemType.Torravo || Instance.ARSystem == ARSystemType.Vuforia;
        }
        set
        {
            if (value)
            {
                Instance.ARSystem = ARSystemType.Torravo;
            }
            else
            {
                Instance.ARSystem = ARSystemType.Off;
            }
        }
    }

    /// <summary>
    /// A manager that appears while another already exists destroys its whole GameObject, so only
    /// the first one keeps running, and that one is kept across scene loads.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            lock (typeof(CamManager))
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

}
