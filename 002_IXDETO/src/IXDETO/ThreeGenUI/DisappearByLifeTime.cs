/*
 * Fades out the object's CanvasGroup after a delay, then destroys the object. DissapearIn
 * schedules the start, and Update lowers alpha each frame.
 */
using UnityEngine;

namespace IXDETO.ThreeGenUI
{
    public class DisappearByLifeTime : MonoBehaviour
    {
        public float DisappearSpeed = 1F;

        private CanvasGroup canvasGroup;

        private bool run = false;

        public void DissapearIn(float time)
        {
            Invoke("StartDisappearing", time);
        }

        private void StartDisappearing()
        {
            run = true;
        }

        private void Update()
        {
            if (run)
            {
                // Alpha drops by DisappearSpeed per second; starting from 1 with a speed of 2, it
                // reaches 0 in about half a second.
                canvasGroup.alpha -= Time.deltaTime * DisappearSpeed;

                if (canvasGroup.alpha <= 0F)
                {
                    Destroy(gameObject);
                }
            }
        }

        private void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
    }
}
