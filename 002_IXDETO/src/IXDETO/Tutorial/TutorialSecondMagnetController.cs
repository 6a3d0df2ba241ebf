/*
 * Moves a tutorial magnet along local x between an attracted position of 1.4 and a repelled
 * position of 3, either instantly or animated at 1.6 units per second. SetAttracted and SetRepel
 * set the target side and schedule the move by method name after a delay. DoTurn cancels any
 * running animation before starting a new one. The object deactivates itself in Start, so it must
 * be activated again before a move can animate.
 */
using UnityEngine;
using System.Collections;

namespace IXDETO.Tutorial
{
    public class TutorialSecondMagnetController : TutorialMagnet
    {
        private const float AttractedX = 1.4f;
        private const float RepelX = 3f;

        private bool isRepel = true;
        private float currentX = RepelX;

        public void SetAttracted(float delay = 0f, bool turnMemento = false)
        {
            isRepel = false;
            Invoke(turnMemento ? "DoTurnMomento" : "DoTurnAnimated", delay);
        }

        public void SetRepel(float delay = 0f, bool turnMemento = false)
        {
            isRepel = true;
            Invoke(turnMemento ? "DoTurnMomento" : "DoTurnAnimated", delay);
        }

        protected override void Start()
        {
            base.Start();
            gameObject.SetActive(false);
        }

        private void DoTurn(bool turnMemento = false)
        {
            // Stopping by name only affects coroutines started by name, which is why TurnCoroutine
            // is started with a string.
            StopCoroutine("TurnCoroutine");
            if (turnMemento)
            {
                SetPositionX(isRepel ? RepelX : AttractedX);
                return;
            }
            StartCoroutine("TurnCoroutine");
        }

        private void DoTurnMomento()
        {
            DoTurn(true);
        }

        private void DoTurnAnimated()
        {
            DoTurn(false);
        }

        private IEnumerator TurnCoroutine()
        {
            Debug.Log("TurnCoroutine second started");
            var condition = isRepel ? RepelX : AttractedX;
            // Repel raises x toward 3 and attract lowers it toward 1.4. A full swing of 1.6 units
            // takes about one second, and the clamp keeps the last step from overshooting.
            while ((isRepel ? currentX < condition : currentX > condition))
            {
                var target = currentX + (isRepel ? Time.deltaTime * 1.6f : -Time.deltaTime * 1.6f);
                currentX = Mathf.Clamp(target, AttractedX, RepelX);
                SetPositionX(currentX);
                yield return new WaitForEndOfFrame();
            }
            SetPositionX(condition);
        }

        private void SetPositionX(float x)
        {
            currentX = x;
            var pos = transform.localPosition;
            transform.localPosition = new Vector3(x, pos.y, pos.z);
        }
    }
}
