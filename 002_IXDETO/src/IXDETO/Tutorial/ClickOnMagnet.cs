/*
 * Counts a mouse press and release on this collider within 0.25 seconds as a click and invokes the
 * sibling TutorialMagnet's OnMagnetClick. Longer holds, such as drags, are ignored.
 */
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class ClickOnMagnet : MonoBehaviour
    {
        private TutorialMagnet magnet;

        private void Start()
        {
            magnet = GetComponent<TutorialMagnet>();
        }

        private float lastMouseDownTime;

        private void OnMouseUp()
        {
            if (Time.time - lastMouseDownTime < 0.25f)
            {
                magnet.OnMagnetClick.Invoke();
            }
        }

        private void OnMouseDown()
        {
            lastMouseDownTime = Time.time;
        }
    } 
}
