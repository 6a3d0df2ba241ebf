/*
 * Sets a UILabel's text from a dictionary on this component that is keyed by locale name, such as
 * "russian" or "english". Awake picks the key from the saved interface language. Outside the
 * editor, the component also follows GUIManager's locale-change event while it is enabled.
 */
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class GUILocalize : MonoBehaviour {

    [System.Serializable]
    public class WordDictionary : SerializableDictionary<string, string> { }

    public WordDictionary LocalizedWordDictionary;

    private bool isStarted;

    public void Apply()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }

        if (LocalizedWordDictionary.Count > 0)
        {
            // Apply ignores the locale and takes the first value in the dictionary's enumeration
            // order.
            label.text = LocalizedWordDictionary.Values.ToArray()[0];
        }
    }

    void Start() {
        if (!Application.isEditor) {
            GUIManager.Instance.OnLocaleChange += OnLocaleChange;
        }
        isStarted = true;
    }

    private void OnEnable() {
		// On first activation OnEnable runs before Start, so Start makes the first subscription
		// and this path only resubscribes after OnDisable has removed the handler.
		if (!isStarted) {
			return;
		}
		if (!Application.isEditor) {
            GUIManager.Instance.OnLocaleChange += OnLocaleChange;
        }
	}

    void Awake() {
        if (InterfaceSettings.Instance.Language.Value == "RUS") {
            OnLocaleChange("russian");
        }
        if (InterfaceSettings.Instance.Language.Value == "ENG") {
            OnLocaleChange("english");
        }
    }

    void OnLocaleChange(string s) {
        UILabel label = GetComponent<UILabel>();
        if (label == null) {
            return;
        }

        if (LocalizedWordDictionary.Count <= 0)
            return;

        // An unknown locale leaves the current text unchanged.
        if (LocalizedWordDictionary.ContainsKey(s))
            label.text = LocalizedWordDictionary[s];
    }

    void OnDisable() {
        if (!Application.isEditor) {
            GUIManager.Instance.OnLocaleChange -= OnLocaleChange;
        }
    }

    void Update() {
        
    }
}
