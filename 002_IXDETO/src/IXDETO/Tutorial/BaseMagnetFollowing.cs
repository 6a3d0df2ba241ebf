/*
 * Keeps this object at least Radius away from FollowingTransform by pushing it straight away each
 * frame. It adds up the push lengths in PassedDistance; enabling clears that sum, and disabling
 * restores the local position saved in Awake.
 */
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class BaseMagnetFollowing : MonoBehaviour
    {
        public float Radius = 2f;

        public Transform FollowingTransform;

        public float PassedDistance;

        private Vector3 defaultLocalPosition;

        private void Update ()
        {
            float currentDistance = Vector3.Distance(transform.position, FollowingTransform.position);
            if (currentDistance < Radius)
            {
                // Example: with Radius 2 and a distance of 1.5, the object is pushed 0.5, leaving
                // the two exactly 2 apart.
                float overflow = (Radius - currentDistance);
                transform.position -= (FollowingTransform.position - transform.position).normalized * overflow;
                PassedDistance += overflow;
            }
        }

        private void Awake()
        {
            defaultLocalPosition = transform.localPosition;
        }

        private void OnEnable()
        {
            PassedDistance = 0f;
        }

        private void OnDisable()
        {
            transform.localPosition = defaultLocalPosition;
        }
    }
}
