/*
 * Lets Tab choose which marker the arrow keys drive. While activateChangeInterest is set, each Tab
 * press alternates between marker0 and marker1, starting with marker0, and every frame the current
 * choice is passed to ControllerMarker.ControlsArrow.
 */
using UnityEngine;

//Переключение между маркерами клавишей Tab
public class TabLogic : MonoBehaviour
{
    public bool activateChangeInterest;
    GameObject setMarkerObject;
    public ControllerMarker ControllerObject;
    public GameObject marker0, marker1, marker2;
    bool activateMarkerObject1;
    bool activate = true;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(activateChangeInterest == true)
        {
            if(Input.GetKeyDown(KeyCode.Tab))
            {
                if(activate == true)
                {
            
                    activateMarkerObject1 = true;
                    setMarkerObject = marker0;
                    activate = false;
                    Debug.Log("Активирован первый маркер!");
                }
                else
                {
                    activateMarkerObject1 = false;
                    setMarkerObject = marker1;
                    activate = true;
                    Debug.Log("Активирован второй маркер!");

                }
            }
            // Called every frame, not only on Tab, so arrow presses are read on the chosen marker
            // each frame.
            ControllerObject.ControlsArrow(setMarkerObject);
        }
    }
}
