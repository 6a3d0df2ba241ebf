/*
 * Extends or retracts an UltimateRope at a steady rate. Start copies the rope's current extension
 * and creates a helper object that runs a coroutine. Each tick of about 1/60 s, the coroutine adds
 * rate × RopeExtensionSpeed × Factor to currentExtension. It clamps the sum to 0..ExtensibleLength
 * and asks the rope to extend by the difference from its own extension. For example, speed 1 and
 * Factor 2 add about 0.033 per tick, roughly 2 units per second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace D0717
{
    public class D0717RopeWithCoilLogic : MonoBehaviour
    {
	    public UltimateRope Rope;
		public float RopeExtensionSpeed;
        public float currentExtension;
        public float Factor = 2f;


        void Start()
        {
            // Seeding from the rope stops the first tick from jumping from 0 to its existing
            // length.
            currentExtension = Rope != null ? Rope.m_fCurrentExtension : 0f;

            GameObject gameObjectForUtility = new GameObject("ropeUtilGameObject");
            var dummy = gameObjectForUtility.AddComponent<DummyForUpdateRopeExtension>();
            dummy.LogicRopeWithCoil = this;
            // The coroutine runs on the helper object, so it keeps going even if this component is
            // disabled.
            dummy.StartCoroutine(dummy.UpdateRopeExtension());
        }

    }
    class DummyForUpdateRopeExtension : MonoBehaviour
    {
        public D0717RopeWithCoilLogic LogicRopeWithCoil;

        public IEnumerator UpdateRopeExtension()
        {
            float rate = 0.016666668f;
            while (true)
            {


                LogicRopeWithCoil.currentExtension += rate * LogicRopeWithCoil.RopeExtensionSpeed * LogicRopeWithCoil.Factor;
                if (LogicRopeWithCoil.Rope != null)
                {
                    LogicRopeWithCoil.currentExtension = Mathf.Clamp(LogicRopeWithCoil.currentExtension, 0, LogicRopeWithCoil.Rope.ExtensibleLength);
                    // Sends only the increment, because the rope is driven in
                    // LinearExtensionIncrement mode.
                    LogicRopeWithCoil.Rope.ExtendRope(UltimateRope.ERopeExtensionMode.LinearExtensionIncrement, LogicRopeWithCoil.currentExtension - LogicRopeWithCoil.Rope.m_fCurrentExtension);
                }
                yield return new WaitForSeconds(rate);
            }
        }
    }
}
