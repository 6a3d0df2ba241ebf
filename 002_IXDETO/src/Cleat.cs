using UnityEngine;

/// <summary>
/// Создает событие пристыковки
/// </summary>
public class Cleat : MonoBehaviour
{
    #region OpenFields
    /// <summary>
    /// Метод срабатываемый при вызове события
    /// </summary>
    public System.Action<bool> stateChange = (state) => { };

    /// <summary>
    /// Цель которую стыкует
    /// </summary>
    public GameObject target;
    #endregion
    #region PrivateFields
    /// <summary>
    /// Состояние пристыковки
    /// </summary>
    private bool isClutched = false;
    #endregion
    #region Properties
    /// <summary>
    /// Состояние пристыковки
    /// </summary>
    public bool IsClutched
    {
        get { return isClutched; }
        set { isClutched = value; }
    }
    #endregion

    // Use this for initialization, Метод заменяет Constructor вызывается до всех остальных функций один раз на ранней стадии обновления
    void Start()
    {
		
	}
	
	// Update is called once per frame
	void Update()
    {
		
	}

    void OnTriggerEnter(Collider other)
    {
        // Only the target changes the state, but the event fires for every collider entering,
        // repeating the current state.
        if (other.gameObject == target)
        {
            isClutched = true;
        }
        stateChange(isClutched);
    }

    void OnTriggerExit(Collider other)
    {
        // Any other collider leaving still raises the event with the unchanged state.
        if (other.gameObject == target)
        {
            isClutched = false;
        }
        stateChange(isClutched);
    }
}
