/*
 * Moves an object between AR and non-AR placement when CamManager reports a change. The marker
 * component follows the AR state, and the handles show only outside AR. One frame later the object
 * jumps to the stored position for the current mode. While not in AR, Update saves the current
 * position every frame, so switching back restores where the user left it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IXDETO.ModeTools
{
    public class NoARHandlesBehaviour : MonoBehaviour
    {
        public GameObject[] Handles;
        public Vector3 DefaultARPosition;
        public Vector3 DefaultNoARPosition;

        private bool isProcessing;

        void Start()
        {
            CamManager.OnARSystemChange += OnARChange;
            StartCoroutine(Proccess());
        }

        private void OnARChange()
        {
            StartCoroutine(Proccess());
        }

        private IEnumerator Proccess()
        {
            isProcessing = true;
            GetComponent<MarkerObject>().enabled = CamManager.ARActive;

            foreach (var handle in Handles)
            {
                handle.SetActive(!CamManager.ARActive);
            }

            // isProcessing stays true while this wait runs, so Update does not overwrite
            // DefaultNoARPosition in the middle of the switch.
            yield return new WaitForEndOfFrame();

            transform.position = CamManager.ARActive ? DefaultARPosition : DefaultNoARPosition;
            isProcessing = false;
        }

        void Update()
        {
            if (!isProcessing && !CamManager.ARActive)
            {
                DefaultNoARPosition = transform.position;
            }
        }

        /// <summary>
        /// Unsubscribes from the static event so it stops calling back into a destroyed object.
        /// </summary>
        void OnDestroy()
        {
            CamManager.OnARSystemChange -= OnARChange;
        }
    }
}
