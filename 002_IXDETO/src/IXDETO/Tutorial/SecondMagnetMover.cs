/*
 * Lets the user drag this magnet with the mouse along local X between MinLocaX and MaxLocalX, with
 * local Y and Z held at their start values. While dragging, and for one frame after release, it
 * pushes Target away so the two stay Radius apart. Each push length is reported to the parent
 * StageableObject. Dragging only responds while Run is true, and toggling Run or enabling or
 * disabling the component resets the parent's moved distance.
 */
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class SecondMagnetMover : MonoBehaviour
    {
        public float Radius = 2f;

        public Transform Target;

        public float MinLocaX;

        public float MaxLocalX;

        private bool run;

        /// <summary>
        /// Either assignment clears the parent's moved distance; switching off also clears
        /// UpAfterMove, so IsTriggered stays false until the next release.
        /// </summary>
        public bool Run
        {
            get { return run; }
            set
            {
                run = value;
                if (value)
                {
                    GetComponentInParent<StageableObject>().ResetDistance();
                }
                else
                {
                    GetComponentInParent<StageableObject>().ResetDistance();
                    GetComponentInParent<StageableObject>().UpAfterMove = false;
                }
            }
        }

        private Vector3 screenPoint;

        private Vector3 offset;

        private float localY;

        private float localZ;

        private bool isDragging;

        private bool isEnabled;

        private bool updateAfterLastDrag;

        private void OnMouseDown()
        {
            if (Run == false)
            {
                return;
            }
            isDragging = true;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Keeps the grab offset so the magnet does not jump to the cursor; screenPoint.z is
            // the depth used for every later screen-to-world conversion.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }

        private void OnMouseDrag()
        {
            if (Run == false)
            {
                return;
            }
            if (isEnabled)
            {
                Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
                Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
                transform.position = curPosition;
            }
        }

        private void OnMouseUp()
        {
            if (Run == false)
            {
                return;
            }
            isDragging = false;
            updateAfterLastDrag = true;
            // Marks the drag as finished, which StageableObject.IsTriggered needs before it can
            // report true.
            GetComponentInParent<StageableObject>().UpAfterMove = true;
        }

        private void Update()
        {
            Vector3 localPos = transform.localPosition;
            // Runs even when Run is false, so local Y and Z always snap back; for example, limits
            // -1 and 3 turn a local x of 4.2 into 3.
            transform.localPosition = new Vector3(Mathf.Clamp(localPos.x, MinLocaX, MaxLocalX), localY, localZ);
            if (isDragging || updateAfterLastDrag)
            {
                float currentDistance = Vector3.Distance(transform.position, Target.position);
                if (currentDistance < Radius)
                {
                    float overflow = Radius - currentDistance;
                    // Moves Target rather than this magnet, straight away by the overlap.
                    Target.position -= (transform.position - Target.position).normalized * overflow;
                    GetComponentInParent<StageableObject>().AddDistance(overflow);
                }
                updateAfterLastDrag = false;
            }
        }

        private void Start()
        {
            localY = transform.localPosition.y;
            localZ = transform.localPosition.z;
        }

        private void OnEnable()
        {
            isEnabled = true;
            GetComponentInParent<StageableObject>().ResetDistance();
        }

        private void OnDisable()
        {
            isEnabled = false;
            GetComponentInParent<StageableObject>().ResetDistance();
            GetComponentInParent<StageableObject>().UpAfterMove = false;
        }
    }
}
