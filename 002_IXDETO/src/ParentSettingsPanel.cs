/*
 * Base class for the settings tabs. It holds one changed flag and three helpers that place a drop
 * list, check button or slider into a row panel, either reusing the control passed by reference or
 * creating one from a Resources prefab. Subclasses override LoadSettings, Apply and Cancel, call
 * Change from their control handlers and call UnChange after loading. SettingsPanel reads
 * IsChanged to choose which tabs to apply or cancel. The base methods do nothing, and the base
 * Apply reports ApplyType.Nothing.
 */
using System;
using System.Linq;
using UnityEngine;

public class ParentSettingsPanel : MonoBehaviour
{
    /// <summary>
    /// This is true from a handler's Change call until the next UnChange; it says that a tab has
    /// staged edits, not which ones.
    /// </summary>
    bool isChanged = false;
    public virtual void LoadSettings() { }
    public virtual ApplyType Apply() { return ApplyType.Nothing; }
    public virtual void Cancel()
    {

    }

    protected void Change(string message = "")
    {
        isChanged = true;
    }

    protected void UnChange(string message = "")
    {
        isChanged = false;
    }

    public virtual bool IsChanged()
    {
        return isChanged;
    }

    protected void AddDropChoicer(UIPanel parenPanel, int x, int y, string[] values, string initValue, Action onChangeEvent, ref DropChoicer targetChoicer, bool enable = true, Func<string[]> valuesSource = null)
    {
        // The ref parameter lets the first load create the control and store it in the subclass
        // field. Later loads then move and re-seed that same instance instead of creating another
        // one.
        if (targetChoicer == null)
        {
            var newChoicerGameObject = Instantiate(Resources.Load("GUIPrefabs/DropChoicer")) as GameObject;
            targetChoicer = newChoicerGameObject.GetComponent<DropChoicer>();
        }

        if (targetChoicer != null)
        {
            // Replacing the event with an empty delegate drops the handler left by the previous
            // load, so reloading never stacks handlers. Because onChangeEvent is attached only
            // after Init, it is not registered while Init runs.
            targetChoicer.changeEvent = () => { };
            // The control is parented under the row panel first, and its scale and position are
            // set afterwards, so x and y are local to that panel.
            targetChoicer.transform.parent = parenPanel.transform;
            targetChoicer.transform.localScale = Vector3.one;
            targetChoicer.transform.localPosition = new Vector3(x, y);
            targetChoicer.Values = values;
            if (valuesSource != null)
            {
                targetChoicer.ValueSourceFunc += valuesSource;
            }
            targetChoicer.initValue = initValue;
            targetChoicer.Init();
            targetChoicer.changeEvent += onChangeEvent;
        }

        // The enable state applies to the whole row. Enabled means alpha 1 with the collider on;
        // disabled means alpha 0.5 with the control's collider off, which takes the control out of
        // collider-based input.
        if (enable)
        {
            parenPanel.alpha = 1;
            if (targetChoicer != null)
                targetChoicer.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            parenPanel.alpha = 0.5f;
            if (targetChoicer != null)
                targetChoicer.GetComponent<BoxCollider>().enabled = false;

        }
    }

    protected void AddCheck(UIPanel parentPanel, int x, int y, bool initValue, Action onChangeEvent, ref CheckButton targetCheck, bool enable = true)
    {
        if (targetCheck == null)
        {
            var checkGameObject = Instantiate(Resources.Load("GUIPrefabs/CheckButton")) as GameObject;
            targetCheck = checkGameObject.GetComponent<CheckButton>();
        }

        if (targetCheck != null)
        {
            targetCheck.valueChange = () => { };
            targetCheck.transform.parent = parentPanel.transform;
            targetCheck.transform.localScale = Vector3.one;
            targetCheck.transform.localPosition = new Vector3(x, y);
            // InitValue seeds the state before valueChange gets the handler, in the same order as
            // the drop list setup.
            targetCheck.InitValue(initValue);
            targetCheck.valueChange += onChangeEvent;
        }

        if (enable)
        {
            parentPanel.alpha = 1;
            if (targetCheck != null)
                targetCheck.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            parentPanel.alpha = 0.5f;
            if (targetCheck != null)
                targetCheck.GetComponent<BoxCollider>().enabled = false;
        }
    }

    protected void AddSlider(UIPanel parentPanel, int x, int y, float min, float max, float currentValue, Action onChangeEvent, ref CustomSlider customSlider, bool enable = true)
    {
        if (customSlider == null)
        {
            var sliderGameObject = Instantiate(Resources.Load("GUIPrefabs/Slider")) as GameObject;
            customSlider = sliderGameObject.GetComponent<CustomSlider>();
        }

        if (customSlider != null)
        {
            // The same reset-then-attach order as the other helpers: the slider's range and value
            // are set between clearing changeEvent and adding the new handler.
            customSlider.changeEvent = () => { };
            customSlider.transform.parent = parentPanel.transform;
            customSlider.transform.localScale = Vector3.one;
            customSlider.transform.localPosition = new Vector3(x, y);
            customSlider.Min = min;
            customSlider.Max = max;
            customSlider.SetValue(currentValue);
            customSlider.changeEvent += onChangeEvent;
        }

        if (enable)
        {
            parentPanel.alpha = 1;
            if (customSlider != null)
            {
                customSlider.GetComponent<BoxCollider>().enabled = true;

                // Sliders carry colliders on child objects as well, so all of them, inactive ones
                // included, are switched together with the root collider.
                customSlider.GetComponentsInChildren<BoxCollider>(true).ToList().ForEach(boxCollider => { boxCollider.enabled = true; });

                // Looks for the child sprite named fillLine. When present, it is tinted white
                // here, or black at half alpha in the disabled branch.
                var fillLineSprite = customSlider.GetComponentsInChildren<UISprite>(true).ToList().Find(s => s.gameObject.name == "fillLine");

                if (fillLineSprite != null)
                {
                    fillLineSprite.color = Color.white;
                }
            }
        }
        else
        {
            parentPanel.alpha = 0.5f;
            if (customSlider != null)
            {
                customSlider.GetComponent<BoxCollider>().enabled = false;

                customSlider.GetComponentsInChildren<BoxCollider>(true).ToList().ForEach(boxCollider => { boxCollider.enabled = false; });

                var fillLineSprite = customSlider.GetComponentsInChildren<UISprite>(true).ToList().Find(s => s.gameObject.name == "fillLine");

                if (fillLineSprite != null)
                {
                    var transparentBlack = Color.black;
                    transparentBlack.a = 0.5f;
                    fillLineSprite.color = transparentBlack;
                }
            }
        }
    }
}
