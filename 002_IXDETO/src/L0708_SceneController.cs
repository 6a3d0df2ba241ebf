/*
 * Runs the measurement cycle for the ObjectSwitcher's active object. StartMeasure unfreezes that
 * object at startPos inside the aquarium, hands it to the marker controller and shows the
 * aquarium. StopMeasure freezes it back at this object's pose, restores the selection view and
 * records a row in the scene's L0708_Table, with gravity as mass * g and buoyancy as LiquidDensity
 * * Volume * g. StopMeasure relies on the currentFloater set by an earlier StartMeasure.
 */
using System.Collections.Generic;
using UnityEngine;


[RequireComponent (typeof (ObjectSwitcher))]
public class L0708_SceneController : MonoSingleton<L0708_SceneController>
{
    public List<List<L0708_SceneController.Measure>> measures;

    public List<L0708_Floater> objectsOfMeasure = new List< L0708_Floater>();
    //стартовая позиция объекта
    public Transform startPos;

    public GameObject aquarium;

    public L0708_MarkerObjController mObjController;
    public Transform GoldGameObj;

    public bool complete;

    private  L0708_Floater currentFloater;

    public L0708_SceneController() {
        
    }

    public class Measure
    {
        public float mass;
        public float value;
        public float dinsityOfLiquid;
    }

    // Use this for initialization
    void Start()
    {
        complete = false;

        // Collects the L0708_Floater of each switcher object; an object without one adds a null
        // entry.
        foreach (var o1 in gameObject.GetComponent<ObjectSwitcher>().ListOfGameObjects)
        {
            objectsOfMeasure.Add( o1.GetComponent<L0708_Floater>());
        }

        Debug.Log(GoldGameObj);
    }



    public bool IsComplete()
    {
        return complete;
    }

    public bool IsRightResults()
    {


        return false;
    }

    public void StartMeasure()
    {
        Debug.Log("StartMeasure");
        currentFloater = gameObject.GetComponent<ObjectSwitcher>().GetActiveGameObject().GetComponent<L0708_Floater>();

        currentFloater.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        currentFloater.transform.position = startPos.transform.position;
        currentFloater.transform.rotation = startPos.transform.rotation;
        currentFloater.transform.parent = aquarium.transform;


        mObjController.obj = currentFloater.gameObject.GetComponent<L0708_ObjectController>();
        mObjController.enabled = true;


        // StartMeasure deactivates this GameObject itself, but its methods can still be called
        // through the singleton, which is how StopMeasure reactivates it.
        gameObject.GetComponent<MarkerObject>().enabled = false;
        gameObject.SetActive(false);
        aquarium.SetActive(true);
        
        Debug.Log(GoldGameObj);
        // Every child of GoldGameObj is reactivated at each start, so children hidden during an
        // earlier run reappear.
        for (int i = 0; i < GoldGameObj.transform.childCount; i++)
        {
            GoldGameObj.transform.GetChild(i).gameObject.SetActive(true);
        }
        

    }
    //Конец измерения. Вернем нулевые движения
    public void StopMeasure()
    {
        currentFloater.gameObject.GetComponent<Rigidbody>().isKinematic = true;
        currentFloater.transform.position = gameObject.transform.position;
        currentFloater.transform.rotation = gameObject.transform.rotation;
        currentFloater.transform.parent = gameObject.transform;

        mObjController.enabled = false;
        gameObject.GetComponent<MarkerObject>().enabled = true;
        gameObject.SetActive(true);
        aquarium.SetActive(false);
        AddMeasure();
    }

    public void AddMeasure()
    {
        float mass = currentFloater.GetComponent<Rigidbody>().mass;
        // Mass 2 with g 9.81 records 19.62 for gravity; LiquidDensity 1 and Volume 100 record 981
        // for buoyancy.
        FindObjectOfType<L0708_Table>().AddResults(mass, mass * Physics.gravity.magnitude, currentFloater.LiquidDensity * currentFloater.Volume * Physics.gravity.magnitude);
    }


    public void ClearCurrentMeasures()
    {
        FindObjectOfType<L0708_Table>().ClearResults();
    }

}
