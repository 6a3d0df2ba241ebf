/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.FloatingMessage
{
    public class FloatingMessage : MonoBehaviour
    {

    }
}
