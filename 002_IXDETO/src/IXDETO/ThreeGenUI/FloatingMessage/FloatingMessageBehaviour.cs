/*
 * Drives one floating text message. Awake caches the placeholder that holds the UI Text and the
 * lifetime component. Init then writes the message and the lifetime, and Show activates the object
 * and schedules its removal. Message reads and writes through the cached placeholder, so Init must
 * run after Awake. When the object is destroyed, OnDestroyEvent is raised.
 */
using UnityEngine.Events;

namespace IXDETO.ThreeGenUI.FloatingMessage
{
    using UnityEngine;


    public class FloatingMessageBehaviour : MonoBehaviour
    {
        public UnityEvent OnDestroyEvent;

        private FloatingMessagePlaceHolder placeholder;

        private DisappearByLifeTime disappearByLifeTime;

        // Use this for initialization
        public void Init(string message, float lifetime = 1)
        {
            Message = message;
            LifeTime = lifetime;
        }

        public float LifeTime { get; private set; }
        public string Message
        {
            get { return placeholder.Text.text; }
            set
            {
                placeholder.Text.text = value;
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);

            // Only a lifetime within 0.0001 of zero skips scheduling, so the message stays up
            // until something else removes it. For example, 0.00005 counts as zero.
            if (System.Math.Abs(LifeTime) > 0.0001f)
            {
                disappearByLifeTime.DissapearIn(LifeTime);
            }
        }

        private void Start()
        {
        }

        private void Awake()
        {
            placeholder = GetComponent<FloatingMessagePlaceHolder>();
            disappearByLifeTime = GetComponent<DisappearByLifeTime>();
        }

        private void OnDestroy()
        {
            OnDestroyEvent.Invoke();
        }
    }
}
