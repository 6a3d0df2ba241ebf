/*
 * Drives a magnet tutorial through stages from -1 up to MaxStages. Each stage sets the base and
 * second magnets, their field toggling, their dragging, their pole orientation and the AR or
 * normal mode to a fixed setup. Outside callers use SetStage, RepelAnimation and AttractAnimation;
 * stage setups flip poles instantly, while the animation calls turn them over time. It also keeps
 * the total distance the second magnet has pushed the other, fed by SecondMagnetMover through
 * AddDistance and ResetDistance.
 */
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class StageableObject : MonoBehaviour
    {
        public TutorialMagnetController BaseMagnet;

        public TutorialSecondMagnetController SecondMagnet;

        /// <summary>
        /// Upper clamp for stage numbers; only values up to 5 have a setup, so higher stages just
        /// record CurrentStage.
        /// </summary>
        public int MaxStages = 3;

        /// <summary>
        /// Starts at -1, so a first SetStage(-1) is seen as unchanged and runs no setup.
        /// </summary>
        public int CurrentStage = -1;

        // infomation

        public float MovedDistance { get; private set; }

        public bool UpAfterMove { get; set; }

        /// <summary>
        /// Needs both more than 5 units of accumulated push and a finished drag; for example, 5.2
        /// after a mouse release gives true.
        /// </summary>
        public bool IsTriggered { get { return MovedDistance > 5f && UpAfterMove; } }

        public void AddDistance(float distance)
        {
            MovedDistance += distance;
        }

        public void ResetDistance()
        {
            MovedDistance = 0f;
        }

        // activities
        // by connectors

        public void SetStage(int stage)
        {
            ApplyCurrentStage(stage);
        }

        public void RepelAnimation()
        {
            AnimatedRepel();
        }

        public void AttractAnimation()
        {
            AnimatedAttract();
        }

        // by code

        private void ApplyCurrentStage(int targetStage)
        {
            // Out-of-range requests snap to the nearest end, so 7 with MaxStages 3 becomes 3;
            // asking for the current stage again does nothing.
            int stage = Mathf.Clamp(targetStage, -1, MaxStages);

            if (stage == CurrentStage)
                return;

            CurrentStage = stage;

            switch (CurrentStage)
            {
                case -1: SetupStageMinus1(); break;
                case 0: SetupStage0(); break;
                case 1: SetupStage1(); break;
                case 2: SetupStage2(); break;
                case 3: SetupStage3(); break;
                case 4: SetupStage4(); break;
                case 5: SetupStage5(); break;
            }
        }

        /// <summary>
        /// Stage -1 shows only the base magnet. Stages 0 to 3 show both magnets and differ only in
        /// poles, dragging and fields.
        /// </summary>
        private void SetupStageMinus1()
        {
            SetAR(false);
            ActivateMagnet(true, false);
            ResetMagnetPositions();
            SetFollowing(false);
            MementoRepel();
            SetMagnetFields(false);
        }

        private void SetupStage0()
        {
            SetAR(false);
            ActivateMagnet(true, true);
            ResetMagnetPositions();
            SetFollowing(false);
            MementoRepel();
            SetMagnetFields(false);
        }

        private void SetupStage1()
        {
            SetAR(false);
            ActivateMagnet(true, true);
            ResetMagnetPositions();
            SetFollowing(false);
            MementoAttract();
            SetMagnetFields(false);
        }

        private void SetupStage2()
        {
            SetAR(false);
            ActivateMagnet(true, true);
            ResetMagnetPositions();
            SetFollowing(false);
            MementoRepel();
            SetMagnetFields(true);
        }

        private void SetupStage3()
        {
            SetAR(false);
            ActivateMagnet(true, true);
            ResetMagnetPositions();
            SetFollowing(true);
            MementoRepel();
            SetMagnetFields(true);
        }

        /// <summary>
        /// Stages 4 and 5 leave magnet visibility, positions and poles as the previous stage left
        /// them, and change only the mode, dragging and fields.
        /// </summary>
        private void SetupStage4()
        {
            SetAR(false);
            SetFollowing(false);
            SetMagnetFields(false);
        }

        private void SetupStage5()
        {
            SetAR(true);
            SetFollowing(false);
            SetMagnetFields(false);
        }

        private void SetFollowing(bool follow)
        {
            // Move turns dragging on or off through each magnet's SecondMagnetMover.Run.
            SecondMagnet.Move = follow;
            BaseMagnet.Move = follow;
        }

        private void SetMagnetFields(bool enable)
        {
            // Turning fields off also hides any that are visible, as
            // TutorialMagnet.FieldsTurnEnable does.
            BaseMagnet.FieldsTurnEnable = enable;
            SecondMagnet.FieldsTurnEnable = enable;
        }

        private void ActivateMagnet(bool baseMagnet, bool secondMagnet)
        {
            BaseMagnet.gameObject.SetActive(baseMagnet);
            SecondMagnet.gameObject.SetActive(secondMagnet);
        }

        private void MementoRepel()
        {
            Debug.Log("MementoRepel");
            // The true argument sets the final angle at once instead of animating it.
            BaseMagnet.SetSouthPoleAsTop(true);
            SecondMagnet.SetRepel(0f, true);
        }

        private void MementoAttract()
        {
            Debug.Log("MementoAttract");
            BaseMagnet.SetSouthPoleAsBottom(true);
            SecondMagnet.SetAttracted(0f, true);
        }

        private void AnimatedRepel()
        {
            Debug.Log("AnimatedRepel");
            BaseMagnet.SetSouthPoleAsTop();
            SecondMagnet.SetRepel(1f);
        }

        private void AnimatedAttract()
        {
            Debug.Log("AnimatedAttract");
            BaseMagnet.SetSouthPoleAsBottom();
            SecondMagnet.SetAttracted(1f);
        }

        public void ResetMagnetPositions()
        {
            BaseMagnet.ResetPosition();
            SecondMagnet.ResetPosition();
        }

        private void SetAR(bool useAR = false)
        {
            if (useAR)
            {
                ModeSwitcherTool.ResetToAR();
            }
            else
            {
                ModeSwitcherTool.ResetToNormal();
            }
        }
    }
}
