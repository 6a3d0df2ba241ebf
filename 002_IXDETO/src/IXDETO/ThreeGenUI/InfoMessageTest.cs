/*
 * On start, builds a message with zero lifetime, so it stays until closed. It gets a warning icon
 * and two buttons: the first only logs its label, and the second calls StopNow to close the
 * message.
 */
namespace IXDETO.ThreeGenUI
{
    using UnityEngine;

    public class InfoMessageTest : MonoBehaviour
    {
        // Use this for initialization
        void Start ()
		{
            InfoMessageBehaviour im = InfoMessage.Create();
            im.LifeTime = 0f;

		    im.SetMessage("fghd sdfhgsdfg sdfgsdfg sdfgsdfg sdfgsdfg sdfg");
		    im.SetWarningIcon();
            im.SetButtonActive(0, true);
		    im.SetButtonText(0, "Настройки");
		    im.SetButtonAction(0, () =>
		    {
		        Debug.Log("Настройки");
		    });

		    im.SetButtonActive(1, true);
            im.SetButtonText(1, "Закрыть");
            im.SetButtonAction(1, im.StopNow);

		    im.Run();

		}
	
        // Update is called once per frame
	    void Update () {
	
	    }
    }
}
