/*
 * Init copies the text asset and header into the placeholder labels cached in Awake; Close
 * notifies listeners, then hides and destroys the window.
 */
using UnityEngine;
using UnityEngine.Events;

namespace IXDETO.ThreeGenUI.ChangeLog
{
    public class ChangeLogWindowBehaviour : MonoBehaviour
    {
        public UnityEvent OnClosed;

        public TextAsset AssetSource;
        
        public string HeaderText;

        private ChangeLogWindowPlaceholder placeholder;

        public void Init()
        {
            placeholder.Content.text = AssetSource.text;
            placeholder.Header.text = HeaderText;
        }

        public void Close()
        {
            // Listeners run first, while the object is still alive; SetActive(false) then hides it
            // at once, because Destroy takes effect later in the frame.
            OnClosed.Invoke();

            gameObject.SetActive(false);

            Destroy(gameObject);
        }

        private void Awake()
        {
            placeholder = GetComponent<ChangeLogWindowPlaceholder>();
        }
    }
}
