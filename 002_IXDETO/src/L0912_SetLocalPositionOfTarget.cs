using UnityEngine;

/// <summary>
/// Этот скрипт присоединен к объекту и регулирует его локальную позицию
/// </summary>
public class L0912_SetLocalPositionOfTarget : MonoBehaviour
{
    /// <summary>
    /// На какой объект будет проходить равнение
    /// </summary>
    [Tooltip("На какой объект будет проходить равнение")]
    public Transform MarkerToDistance;
    // Родительский объект, а также тот же объект для которого меняется локальная позиция
    private Transform parent;

    // Start is called before the first frame update
    void Start()
    {
        // The distance is measured from the parent, and writing it into local X places this object
        // that far along the parent's X axis, e.g. a marker 2.5 units away puts it at local (2.5,
        // 0, 0).
        parent = this.transform.parent;

    }

    //Метод вычисляет расстояние между маркером мыши и объектом, после чего объект меняет локальную позицию
    void FixedUpdate()
    {
        //Получение расстояния
        float DistanceBetweenPoints = Vector3.Distance(MarkerToDistance.position, parent.position);
        //Присвоения результата вычисления
        this.transform.localPosition = new Vector3(DistanceBetweenPoints, 0.0f, 0.0f);
    }
}
