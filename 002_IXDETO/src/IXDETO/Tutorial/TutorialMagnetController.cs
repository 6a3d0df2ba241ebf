/*
 * Adds a pole flip to TutorialMagnet by rotating about local X between 0 degrees (south pole
 * bottom) and 180 degrees (south pole top), with Y kept at 180. Each request either snaps to the
 * end angle or starts a coroutine that turns toward it. Any turn already running is stopped first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class TutorialMagnetController : TutorialMagnet
    {
        private const float BottomAngle = 0f;

        private const float TopAngle = 180f;

        private bool isSouthPoleBottom;

        private float currentAngle;

        public void SetSouthPoleAsBottom(bool turnMemento = false)
        {
            isSouthPoleBottom = true;
            DoTurn(turnMemento);
        }

        public void SetSouthPoleAsTop(bool turnMemento = false)
        {
            isSouthPoleBottom = false;
            DoTurn(turnMemento);
        }

        private void DoTurn(bool turnMemento = false)
        {
            // Stopping by name works because the coroutine is started with the same name string.
            StopCoroutine("TurnCoroutine");
            if (turnMemento)
                SetRotAngle(isSouthPoleBottom ? BottomAngle : TopAngle);
            else
                StartCoroutine("TurnCoroutine");
        }

        private IEnumerator TurnCoroutine()
        {
            Debug.Log("TurnCoroutine second started");
            float condition = isSouthPoleBottom ? BottomAngle : TopAngle;
            while (isSouthPoleBottom ? currentAngle > condition : currentAngle < condition)
            {
                // Turns at 180 degrees per second, so a full flip takes about one second; a 0.02 s
                // frame adds 3.6 degrees.
                float delta = Time.deltaTime * TopAngle;
                float target = currentAngle + (isSouthPoleBottom ? -delta : delta);
                currentAngle = Mathf.Clamp(target, BottomAngle, TopAngle);
                SetRotAngle(currentAngle);
                yield return new WaitForEndOfFrame();
            }
            SetRotAngle(condition);
        }

        private void SetRotAngle(float angle)
        {
            currentAngle = angle;
            baseRotVector.x = angle;
            transform.localRotation = Quaternion.Euler(baseRotVector);
        }

        private Vector3 baseRotVector = new Vector3(0f, 180f, 0f);
    }
}
