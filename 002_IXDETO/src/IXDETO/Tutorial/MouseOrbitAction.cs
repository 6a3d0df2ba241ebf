/*
 * Watches the scene's MouseOrbitWithWheelZoom and raises OnTargetCondition once the user has made
 * the required camera gesture. Rotate mode compares X and Y with their values on entry. Scroll
 * mode tracks distance bounds and total zoom travel, reusing the X condition as a lower distance
 * bound and the Y condition as an upper one.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class MouseOrbitAction : FsmStateAction
    {
        public enum ActionType
        {
            Rotate,
            Scroll
        }

        public FsmEvent OnTargetCondition;

        public FsmFloat XDifferenceCondition;

        public FsmFloat YDiffererenceCondition;

        public FsmFloat ScrolledDistanceCondition;

        public ActionType Action;

        private MouseOrbitWithWheelZoom mouseOrbit;

        private float xDifferenceCondition;

        private float yDifferecenCondition;

        private float startX;

        private float startY;

        private bool minScrollIsReached;

        private bool maxScrollIsReached;

        private float scrolledDistance;

        private float previousDistance;


        public override void OnEnter()
        {
            base.OnEnter();
            // Takes the first instance found on state entry; no null check follows, so the scene
            // must contain one.
            mouseOrbit = FindObjectOfType<MouseOrbitWithWheelZoom>();
            xDifferenceCondition = XDifferenceCondition.Value;
            yDifferecenCondition = YDiffererenceCondition.Value;
            if (Action == ActionType.Rotate)
            {
                startX = mouseOrbit.X;
                startY = mouseOrbit.Y;
            }
            else
            if (Action == ActionType.Scroll)
            {
                previousDistance = mouseOrbit.Distance;
                scrolledDistance = 0f;
                minScrollIsReached = false;
                maxScrollIsReached = false;
            }
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            if (Action == ActionType.Rotate)
            {
                float xDifference = Mathf.Abs(startX - mouseOrbit.X);
                float yDifference = Mathf.Abs(startY - mouseOrbit.Y);
                // Both axes must pass their thresholds, so rotating only horizontally never
                // triggers.
                if (xDifference > xDifferenceCondition && yDifference > yDifferecenCondition)
                {
                    Fsm.Event(OnTargetCondition);
                    Finish();
                }
            }
            else
            if (Action == ActionType.Scroll)
            {
                // Adds the absolute change of each frame, so zooming in and back out both count;
                // for example, 10 to 6 to 9 gives 7.
                scrolledDistance += Mathf.Abs(previousDistance - mouseOrbit.Distance);
                if (!minScrollIsReached)
                    minScrollIsReached = mouseOrbit.Distance < xDifferenceCondition;
                if (!maxScrollIsReached)
                    maxScrollIsReached = mouseOrbit.Distance > yDifferecenCondition;
                // Once a bound is crossed it stays reached until the next entry, and the two
                // bounds can be reached in either order.
                if (minScrollIsReached && maxScrollIsReached && scrolledDistance > ScrolledDistanceCondition.Value)
                {
                    Fsm.Event(OnTargetCondition);
                    Finish();
                }
                previousDistance = mouseOrbit.Distance;
            }
        }
    }
}
