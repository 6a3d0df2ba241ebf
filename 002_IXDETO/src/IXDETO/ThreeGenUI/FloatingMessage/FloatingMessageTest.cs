/*
 * On start, shows a sample floating message for three seconds through FloatingMessageTool.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.FloatingMessage
{
    public class FloatingMessageTest : MonoBehaviour
    {
        private void Start()
        {
            FloatingMessageBehaviour efm = FloatingMessageTool.ShowFloatingMessage("Test test test", 3);
        }
    }
}
