/*
 * On each call, forwards material switching to the first RoomMtlSwitcher found in the scene, and
 * does nothing when there is none.
 */
using UnityEngine;

public class Demo_09_07_Env :MonoBehaviour {
   
    public void Switch(Material mtl)
    {
        RoomMtlSwitcher sc = (RoomMtlSwitcher)FindObjectOfType(typeof(RoomMtlSwitcher));
        if (sc)
            sc.Switch(mtl);
    }

    public void SwitchBack()
    {
        RoomMtlSwitcher sc =(RoomMtlSwitcher)FindObjectOfType(typeof (RoomMtlSwitcher));
        if (sc)
            sc.SwitchBack();
    }
}
