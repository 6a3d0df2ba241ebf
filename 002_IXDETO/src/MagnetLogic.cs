/*
 * Ties GUI_Script's current copy to this magnet with a spring while the two are close, and hides
 * the drag zones while the cursor is over the magnet. Each physics step, within 0.5 units, a copy
 * tagged Semiconductor gets a SpringJoint with spring 1000 linked to this object's Rigidbody.
 * Farther away the joint is destroyed, so moving the magnet off releases the copy.
 */
using UnityEngine;

public class MagnetLogic : MonoBehaviour {
    public GUI_Script MainLogic;                                                                      //Здесь мы объявляем ссылку на основной скрипт. 

	void Start () {
        
	}
	
	void FixedUpdate () {                                                                           //Обновлеие данных но физ. иньтерфейсу.
        if (Vector3.Distance(transform.gameObject.transform.position, MainLogic.CloneObj.transform.position) < 0.5f)
        {
            if (MainLogic.CloneObj.GetComponent<SpringJoint>() == null)
            {
                if(MainLogic.CloneObj.tag == "Semiconductor")
                {
                    MainLogic.CloneObj.AddComponent<SpringJoint>();
                    MainLogic.CloneObj.GetComponent<SpringJoint>().autoConfigureConnectedAnchor = false;
                    MainLogic.CloneObj.GetComponent<SpringJoint>().spring = 1000;
                }
            }
            // A copy that already has a SpringJoint is linked too, whatever its tag.
            if (MainLogic.CloneObj.GetComponent<SpringJoint>() != null)
            {
                MainLogic.CloneObj.GetComponent<SpringJoint>().connectedBody = transform.gameObject.GetComponent<Rigidbody>();
            }
        }
        else
        {
            Destroy(MainLogic.CloneObj.GetComponent<SpringJoint>());
        }
    }
    void OnMouseEnter()
    {
        // Hiding the drag zones while the cursor is over the magnet keeps them from covering it;
        // OnMouseExit shows them again.
        MainLogic.DragZoneOwn.SetActive(false);
        MainLogic.DragZoneTwo.SetActive(false);
    }
    void OnMouseExit()
    {
        MainLogic.DragZoneOwn.SetActive(true);
        MainLogic.DragZoneTwo.SetActive(true);
    }
}
