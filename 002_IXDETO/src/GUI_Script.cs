/*
 * Lets the user pick one child of DragObjects, spawn a copy of it at RespDot and then pull it with
 * a magnet that follows the mouse. Next and Back wrap an index over the children and call
 * CloneMethod, which first destroys every object whose name contains '#' and then marks the new
 * copy with that sign. Ready leaves only Reset visible, gives the copy physics, and turns on the
 * magnet, its collider and the drag zones. Reset undoes all of that and removes the copy.
 * MagnetLogic reads CloneObj and the drag zones from here.
 */
using UnityEngine.UI;
using UnityEngine;

public class GUI_Script : MonoBehaviour {
    public GameObject Button_Next, Button_Back, Button_Ready, Button_Reset, RespDot, DragObjects, Magnet, Cap;                     //Объявляем необходимые объекста
    public GameObject DragZoneOwn, DragZoneTwo;
    public GameObject CloneObj;
    public Collider PlantTakeRay;
    /// <summary>
    /// Index of the DragObjects child to copy. The button handlers keep it between 0 and childCount
    /// - 1.
    /// </summary>
    int countObj = 0;

    
	void Start () {                                                 //Выключаем "лишние" колайдеры, чтобы не мешали, здесь же включаются и выключаются кнопки
        ActivateGUIButton(true, true, true,false);
        PlantTakeRay.enabled = false;
        Magnet.SetActive(false);
	}

    /// <summary>
    /// While the left button is held, the magnet jumps each frame to the point where a ray from the
    /// cursor hits a collider. On a miss it stays where it was.
    /// </summary>
    void Update() {                                                         //Сколько держится левая кнопка мыши, столько магнит и следует за мышкой.
        if (Input.GetKey(KeyCode.Mouse0))
        {
            RaycastHit hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector2 touchPos = new Vector2(transform.localPosition.x, transform.localPosition.z); ;
            if (Physics.Raycast(ray, out hit))
            {
                Magnet.transform.position = hit.point;
            }
        }
    }

    public void ButtonNextLogic()                                   //Логика кнопки "вперед"
    {
        countObj++;
        // Wraps forward: with three children, countObj 2 becomes 3, which exceeds 2, so it returns
        // to 0.
        if (countObj > DragObjects.transform.childCount - 1)
        {
            countObj = 0;
        }
        CloneMethod();
    }
    public void ButtonBackLogic()                                   //Логика кнопки "назад"
    {
        countObj--;
        // Wraps backward: 0 becomes -1, so with three children it goes to 2.
        if (countObj < 0)
        {
            countObj = DragObjects.transform.childCount - 1;
        }
        CloneMethod();
    }
    void CloneMethod()                                                     //Логика клонирования
    {
        // The old copy goes first, so only one marked copy exists at a time.
        RemoveClone();
        CloneObj = Instantiate(DragObjects.transform.GetChild(countObj).gameObject);
        CloneObj.name += "#";
        CloneObj.transform.parent = RespDot.transform;
        CloneObj.transform.localRotation = Quaternion.Euler(RespDot.transform.localRotation.x +90, RespDot.transform.localRotation.y, RespDot.transform.localRotation.z);
        CloneObj.transform.position = RespDot.transform.position;
    }

    public void ButtonReadyLogic()                                           //Логика кнопки "ready".
    {
        // Ready has no effect until Next or Back has spawned a copy.
        if (CloneObj == null)
        {
            return;
        }
        ActivateGUIButton(false, false, false, true);
        // The copy needs a Rigidbody. Making it non-kinematic lets physics and the magnet's spring
        // move it.
        CloneObj.GetComponent<Rigidbody>().isKinematic = false;
        PlantTakeRay.enabled = true;
        Magnet.SetActive(true);
        DragZoneOwn.SetActive(true);
        DragZoneTwo.SetActive(true);
    }
    public void ButtonResetLogic()                                          //Логика кнопки "reset".
    {
        ActivateGUIButton(true, true, true, false);
        PlantTakeRay.enabled = false;
        Magnet.SetActive(false);
        RemoveClone();
        DragZoneOwn.SetActive(false);
        DragZoneTwo.SetActive(false);
    }

    void ActivateGUIButton(bool back, bool next, bool ready, bool reset)                    //Алгоритм включения/выключения кнопок.
    {
        Button_Back.SetActive(back);
        Button_Next.SetActive(next);
        Button_Ready.SetActive(ready);
        Button_Reset.SetActive(reset);
    }
    void RemoveClone()                                                     //Удлаение клонированного объекта.
    {
        // Scans all active objects and destroys each one whose name contains '#', so any other
        // object named with that sign is removed too.
        GameObject[] objObject = (GameObject[])FindObjectsOfType(typeof(GameObject));

        for (int i = 0; i < objObject.Length; i++)
        {
            if (objObject[i].name.Contains("#"))
            {
                Destroy(objObject[i]);
            }
        }
    }
    void HideObjects()
    {
        for (int i = 0; i < DragObjects.transform.childCount; i++)
        {
            if (i != countObj)
            {
                DragObjects.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
