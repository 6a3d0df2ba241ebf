/*
 * Holds the Text that FloatingMessageBehaviour reads and writes as its message.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.FloatingMessage
{
    public class FloatingMessagePlaceHolder: MonoBehaviour
    {
        public Text Text;
    }
}
