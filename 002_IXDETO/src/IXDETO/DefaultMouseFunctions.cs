/*
 * Parameterless float providers that fit the Func<float> mouse sources: the Zero variants always
 * return 0 to mute input, while the Default variants read Unity's named input axes on each call.
 */
using UnityEngine;

namespace IXDETO {
    public class DefaultMouseFunctions {
        public static float ZeroMouseScrollSource() {
            return 0f;
        }

        public static float ZeroMouseXSource() {
            return 0f;
        }

        public static float ZeroMouseYSource() {
            return 0f;
        }

        public static float DefaultMouseScrollSource() {
            return Input.GetAxis("Mouse ScrollWheel");
        }

        public static float DefaultMouseXSource() {
            return Input.GetAxis("Mouse X");
        }

        public static float DefaultMouseYSource() {
            return Input.GetAxis("Mouse Y");
        }
    }
}
