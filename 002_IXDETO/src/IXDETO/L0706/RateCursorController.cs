/*
 * Drives a slider knob along its local y axis and turns its height into a value from 0 to 10. Each
 * Update first applies arrow-key nudges, then clamps y between min and max and resets x and z to
 * their values at Start, then recomputes RateValue. Mouse dragging moves the object freely and
 * relies on the next Update for the clamp.
 */
using UnityEngine;

namespace IXDETO.L0706
{
    public class RateCursorController : MonoBehaviour
    {
        private float rateValue;	//это значение я использую где надо!!!

        public float RateValue
        {
            get { return rateValue; }
            set { rateValue = value; }
        }

        private float max;  // бегунок вверху
        private float min;	// бегунок внизу
        private float current;
        private float segmentCount;

        private GameObject cursor;
        private Vector3 locPos;


        private float intervalLenght;

        private float segmentLenght;
        private float localZ;
        private float localX;
        private Vector3 screenPoint;
        private Vector3 offset;

        // Use this for initialization
        void Start()
        {
            // Top and bottom of the track in local units; ten segments of about 0.00082 each span
            // the 0.0082 gap.
            max = 0.01899998f;
            min = 0.01079999f;
            segmentCount = 10;

            intervalLenght = max - min;
            segmentLenght = intervalLenght / segmentCount;

            cursor = this.gameObject;
            localZ = this.transform.localPosition.z;
            localX = this.transform.localPosition.x;
        }

        void Update()
        {
            KeyBoardListener();
            ChangePositionListener();
            CalculateRateValue();
        }

        private void ChangePositionListener()
        {
            current = Mathf.Clamp(cursor.transform.localPosition.y, min, max);
            //определили позицию бегунка
            cursor.transform.localPosition = new Vector3(localX, current, localZ);
            //ограничили

        }

        private void CalculateRateValue()
        {
            // Measured down from the top: y = max gives 0, y = min gives (0.01899998 - 0.01079999)
            // / 0.000819999 = 10, and the midpoint gives 5.
            rateValue = (max - current) / segmentLenght; //calculate value cursor
        }

        private void KeyBoardListener()
        {
            if (Input.GetKey("up"))
            {
                locPos = cursor.transform.localPosition;
                // Moves 0.0002 per frame while the key is held, so one segment takes about four
                // frames; the clamp follows in the same Update.
                cursor.transform.localPosition = new Vector3(locPos.x, locPos.y + 0.0002f, locPos.z);

            }

            if (Input.GetKey("down"))
            {
                locPos = cursor.transform.localPosition;
                cursor.transform.localPosition = new Vector3(locPos.x, locPos.y - 0.0002f, locPos.z);
            }
        }

        void OnMouseDown()
        {
            // Keeps the knob's screen depth and the gap between it and the pointer, so the drag
            // does not snap the knob's centre to the pointer.
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        }

        void OnMouseDrag()
        {
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
            transform.position = curPosition;
        }
    }
}
