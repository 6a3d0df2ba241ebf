/*
 * Treats every direct child as a field object and hides them all at start. While fields are turned
 * on, each OnMagnetClick toggles their visibility. Move forwards to the sibling
 * SecondMagnetMover's Run, and ResetPosition returns to the local position saved in Awake.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class TutorialMagnet : MonoBehaviour
    {
        public UnityEngine.Events.UnityEvent OnMagnetClick;

        private GameObject[] magnetFields;

        private bool fieldsTurnEnable;

        private SecondMagnetMover magnetMover;

        public bool Move
        {
            get { return magnetMover.Run; }
            set
            {
                // Fetches the mover lazily because this setter can be called before Start.
                if (magnetMover == null)
                    magnetMover = GetComponent<SecondMagnetMover>();
                magnetMover.Run = value;
            }
        }

        public bool FieldsTurnEnable
        {
            get { return fieldsTurnEnable; }
            set
            {
                // Turning off always hides the fields, even when they are already off.
                if (!value)
                    FieldsVisibility = false;
                // The equality check keeps TurnFields from being added twice; setting true twice
                // registers only one listener.
                if (value != fieldsTurnEnable)
                {
                    fieldsTurnEnable = value;
                    if (fieldsTurnEnable)
                        OnMagnetClick.AddListener(TurnFields);
                    else OnMagnetClick.RemoveListener(TurnFields);
                }
            }
        }

        private Vector3 defaultLocalPosition;

        public bool FieldsVisibility
        {
            get
            {
                // True if any child is active, so toggling from a mixed state hides every child.
                return magnetFields.Any(x => x.activeInHierarchy);
            }
            private set
            {
                // Fills the list on first use, since this setter can be reached before Start.
                if (magnetFields == null || magnetFields.Length == 0)
                    FindMagnetFields();
                foreach (var item in magnetFields)
                    item.SetActive(value);
            }
        }

        public void ResetPosition()
        {
            transform.localPosition = defaultLocalPosition;
        }

        protected virtual void Start()
        {
            FindMagnetFields();
            FieldsVisibility = false;
            FieldsTurnEnable = false;
            magnetMover = GetComponent<SecondMagnetMover>();
            magnetMover.Run = false;
        }

        protected virtual void Awake()
        {
            defaultLocalPosition = transform.localPosition;
        }

        private void TurnFields()
        {
            FieldsVisibility = !FieldsVisibility;
        }

        private void FindMagnetFields()
        {
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < transform.childCount; i++)
                list.Add(transform.GetChild(i).gameObject);
            magnetFields = list.ToArray();
        }
    }
}
