using UnityEngine;


/// <summary>
/// Этот скрипт присоединен к объекту и регулирует его отображение, а также его местонахождение в сцене
/// </summary>
public class DragAndDropObject : MonoBehaviour
{
    //позиция объекта на экране
    private Vector3 screenPoint;
    //положение маркера мыши
    private Vector3 offset;
    //активация метода создания Инженерного интерфейса
    public bool ActivateNoAR;
    //тестовый метод для отладом проекта
    public bool Test;

    private bool activate;
    // Update is called once per frame
    void Update()
    {
        //Если происходит элемент управления и активирован Инженерный интерфейс, объект будет поворачиватьсяя, а также отображаться в рабочей сцене
        if (Input.GetButtonDown("Fire2")&& ActivateNoAR)
        {
            // Each right-button press turns the object 5 degrees about world up.
            transform.Rotate(Vector3.up * 5);
        }
        // Test toggles the mode once per set: first run turns it off, the next on.
        if (Test)
        {
            if (activate)
            {

                ActiveNoARMode(true);
                Test = false;
                activate = false;
            }
            else
            {
                ActiveNoARMode(false);
                Test = false;
                activate = true;
            }
        }
        
        
    }
    /// <summary>
    /// Метод включает/выключает активацию Инженерного интерфейса
    /// </summary>
    /// <param name="activateNoARMode"></param>
    public void ActiveNoARMode(bool activateNoARMode)
    {
        ActivateNoAR = activateNoARMode;

        if (activateNoARMode)
        {
            // The collider is added if absent so that both branches have one; mouse dragging needs
            // it enabled.
            if (gameObject.GetComponent<BoxCollider>() == null)
                gameObject.AddComponent<BoxCollider>();
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            if (gameObject.GetComponent<BoxCollider>() == null)
                gameObject.AddComponent<BoxCollider>();
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }

    }

    void Start()
    {
    }

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // Remembers the grab offset at the object's screen depth so the object does not jump to
        // the cursor.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
    }
    /// <summary>
    /// Метод ищет объекты с ID 0 и ID 1 и результат передает все объектам на сцене, а также устанавливает объект начало координат по мировым осям
    /// </summary>
    /// <param name="activate"></param>
    private void SearchObjectOfTipe(bool activate)
    {
        // Every draggable needs a MarkerObject; marker 0 goes to the origin, others to x = -2
        // keeping y and z.
        DragAndDropObject[] searchObject = FindObjectsOfType<DragAndDropObject>();
        foreach (DragAndDropObject findObject in searchObject)
        {
            findObject.GetComponent<DragAndDropObject>().ActiveNoARMode(activate);
            if (findObject.gameObject.GetComponent<MarkerObject>().MarkerNum == 0)
            {
                findObject.transform.position = new Vector3(0, 0, 0);
            }
            else
            {
                findObject.transform.position = new Vector3(-2, findObject.transform.position.y, findObject.transform.position.z);
            }
        }
    }
}
