/*
 * Runs the change-log check on Start and retries every frame until it reports done (demo mode or
 * an activated key), then removes itself.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI.ChangeLog
{
    public class ChangeLogChecker : MonoBehaviour
    {
        public bool Demo = true;

        private bool isChecked;

        private void Start()
        {
            isChecked = ChangeLogTools.CheckAndShowOnStart(Demo);
        }

        private void Update()
        {
            if (!isChecked)
            {
                isChecked = ChangeLogTools.CheckAndShowOnStart(Demo);
            }
            else
            {
                Destroy(this);
            }
        }
    }
}
