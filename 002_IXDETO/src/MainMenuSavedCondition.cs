using UnityEngine;

/// <summary>
/// Holds menu conditions and scroll position across scene loads.
/// </summary>
public class MainMenuSavedCondition : MonoSingleton<MainMenuSavedCondition>
{
    [SerializeField] 
    public MainMenuQueryCondition conditions;
    public float scrollBarValue;

    private void Awake()
    {
        // Kept alive across scenes so the saved values outlive the menu.
        DontDestroyOnLoad(transform.gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
