/*
 * A drop-down selector: a header sprite shows the chosen value, and a container below holds one
 * generated button per entry in values. Init rebuilds those buttons from the DropChoicerButton
 * prefab, matches them to the header width, stacks them vertically, and sizes and places the
 * container, label and header collider. CheckChange compares the values, offsets and header size
 * with a ChangeChecker snapshot and calls Init on any difference. It runs every frame in the
 * editor and whenever Values is assigned. Clicking the header toggles the list, closes any other
 * open choicer, and first pulls fresh values from ValueSourceFunc. Option buttons report back
 * through ClickOnButton, which updates the selection and closes the list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Assertions;
using Object = UnityEngine.Object;


[ExecuteInEditMode]
public class DropChoicer : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances, so opening one list closes the one opened before.
    /// </summary>
    static DropChoicer currentOpened;
    public string[] values;
    public GameObject buttonContainer;
    public UILabel textLabel;

    [HideInInspector]
    public System.Func<string[]> ValueSourceFunc = () => { return new string[0]; };
    [HideInInspector]
    public System.Action changeEvent = () => { };
    
    public float offsetY = 1;
    public float offsetFromHeader = 10;
    public float leftOffsetButton = 10;

    public string initValue = string.Empty;

    /// <summary>
    /// When true, Start does nothing and the list is built by a call to Init or by assigning
    /// Values.
    /// </summary>
    public bool manualInit = true;
    ChangeChecker checker = new ChangeChecker();
    
    public string[] Values
    {
        get { return values; }
        set
        {
            values = value;
            CheckChange();
        }
    }

    void Start()
    {
        if (!manualInit)
        {
           Init();    
        }
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            CheckChange();
        }
    }

    void Awake()
    {
        buttonContainer.SetActive(false);
    }

    List<GameObject> buttonsList;
    DropChoicerButton currentButton;

    public void Init()
    {
        // With no values, the buttons from an earlier build are left as they are.
        if (values.Length <= 0)
        {
            return;
        }

        buttonsList = null;
        // DestroyImmediate with the parent cleared makes the child count drop on each pass.
        // Destroy is deferred, so the count would never change and the loop would not end.
        while (buttonContainer.transform.GetChildCount() > 0)
        {
            GameObject existing = (buttonContainer.transform.GetChild(0).gameObject);
            existing.transform.parent = null;
            UnityEngine.Object.DestroyImmediate(existing);
        }


        int width = gameObject.GetComponent<UISprite>().width;
        // A throwaway instance used only to read the prefab's sprite height. Destroy can't be used
        // outside play mode, hence DestroyImmediate there.
        GameObject tmp = Instantiate(Resources.Load("GUIPrefabs/DropChoicerButton")) as GameObject;
        int height = tmp.GetComponent<UISprite>().height;
        if (Application.isPlaying)
        {
            Destroy(tmp);
        }
        else
        {
            DestroyImmediate(tmp);
        }


        buttonsList = new List<GameObject>();
        foreach (string value in values)
        {
            GameObject newObj = Instantiate(Resources.Load("GUIPrefabs/DropChoicerButton")) as GameObject;
            OtherUtils.AddObjectToParentWithNormalScale(newObj, buttonContainer);

            DropChoicerButton dChoicerButton = newObj.GetComponent<DropChoicerButton>();
            dChoicerButton.Value = value;
            dChoicerButton.choicer = this;
            dChoicerButton.LeftOffSet = leftOffsetButton;

            newObj.GetComponent<UISprite>().width = width;
            BoxCollider bc = newObj.GetComponent<BoxCollider>();
            bc.size = new Vector3(width,height,1);

            
            buttonsList.Add(newObj);
            dChoicerButton.RecalculateOffset();
        }

        buttonContainer.SetActive(values.Length != 0);

        // Index 0 gets the lowest y, so reversing puts the first entry of values at the top. For
        // three buttons of height 20 with offsetY 1, y = -21, 0, 21, and values[0] sits at 21.
        buttonsList.Reverse();
        int count = buttonsList.Count;
        int center = count/2;
        for (int i = 0; i < count; i++)
        {
            GameObject target = buttonsList[i];
            float inc;
            if (count%2 == 0)
            {
                // Even counts are offset by half a row so the pair around the middle straddles y =
                // 0; e.g. height 20, offsetY 1, two buttons land at 10.5 and -10.5.
                inc = height / 2 + offsetY/2 + (height + offsetY) * (i - center);
            }
            else
            {
                inc = (height + offsetY) * (i - center);
            }
            
            var loc = target.transform.localPosition;
            target.transform.localPosition = new Vector3(0, inc, 0);
        }


        UISprite mSprite = buttonContainer.GetComponent<UISprite>();
        mSprite.width = width;
        // Height spans the outermost button centres plus one row. For that example: 42 + 20 + 1 =
        // 63.
        mSprite.height = (int)(Vector3.Distance(buttonsList[0].transform.localPosition, buttonsList[count-1].transform.localPosition) + height + offsetY);

        // Places the container's centre below the header by half its height, plus the gap, plus
        // half the header height. With height 63, gap 10 and header 30: -(31 + 10 + 15) = -56.
        float ch_vert_pos = -(mSprite.height/2 + offsetFromHeader + this.GetComponent<UISprite>().height / 2);
        var local_pos = new Vector3(0, ch_vert_pos, 0);
        mSprite.transform.localPosition = local_pos;

        
        textLabel.width = (int)(width - leftOffsetButton);
        // After the reversal, index 0 holds the last entry of values. Only the label is set here,
        // and currentButton changes only if initValue matches below.
        textLabel.text = buttonsList[0].GetComponent<DropChoicerButton>().Value;
        textLabel.gameObject.transform.localPosition = new Vector3(-textLabel.width/2 + leftOffsetButton/2, 0, 0);

        // In the editor the list stays open so the layout can be seen; in play it starts closed.
        if (!Application.isPlaying)
        {
            buttonContainer.SetActive(true);
        }
        else
        {
            buttonContainer.SetActive(false);
        }


        // Preselects the first button whose value equals initValue.
        if (!string.IsNullOrEmpty(initValue) && values.Contains(initValue))
        {
            var firstButton = buttonsList.Where(x => x.GetComponent<DropChoicerButton>().Value == initValue).ElementAt(0).GetComponent<DropChoicerButton>();
            if (firstButton != null)
            {
                currentButton = firstButton;
                textLabel.text = firstButton.Value;
            }
        }


        UISprite mComponentSprite = this.GetComponent<UISprite>();
        BoxCollider mComponentCollider = this.GetComponent<BoxCollider>();
        // The header collider is sized to the sprite so the whole header takes clicks.
        mComponentCollider.size = new Vector3(mComponentSprite.width,mComponentSprite.height,1);
    }

    public void ClickOnButton(DropChoicerButton button)
    {
        // Clicking the option already selected only closes the list, and changeEvent does not
        // fire.
        if (currentButton != null && currentButton == button)
        {
            buttonContainer.SetActive(false);
            return;
        }

        currentButton = button;
        textLabel.text = button.Value;
        changeEvent();
        buttonContainer.SetActive(false);
    }

    public string GetCurrentValue()
    {
        if (currentButton != null)
        {
            return currentButton.Value;
        }
        return string.Empty;
    }
    /// <summary>
    /// Renames the selected button's label only. The header text and the selection stay as they
    /// are.
    /// </summary>
    public void SetCurrentValue(string newValue)
    {
        if (currentButton != null)
        {
            currentButton.Value = newValue;
        }
    }

    void OnClick()
    {
        if (currentOpened!=this)
        {
            if (currentOpened!=null)
            {
                currentOpened.buttonContainer.SetActive(false);
            }
            
            currentOpened = this;
        }

        // The values are refreshed only when opening. Assigning Values may run Init, which closes
        // the container in play, and the toggle below then opens it.
        if (!buttonContainer.active)
        {
            var newvalues = ValueSourceFunc();
            if (newvalues != null && newvalues.Length > 0)
            {
                Values = newvalues;
            }
        }

        buttonContainer.SetActive(!buttonContainer.active);
    }

    /// <summary>
    /// Starts with empty values and zero sizes, so the first CheckChange rebuilds whenever there
    /// are values or the header has size.
    /// </summary>
    class ChangeChecker
    {
        public string[] values = new string[0];
        public float offsetY;
        public float offsetFromHeader;
        public float leftOffsetButton;

        public int width;
        public int height;
    }

    void CheckChange()
    {
        bool has_change = false;

        if (!OtherUtils.ArraysEqual(values,checker.values))
        {
            has_change = true;
            checker.values = values;
        }
        if (offsetY != checker.offsetY)
        {
            has_change = true;
            checker.offsetY = offsetY;
        }
        if (offsetFromHeader != checker.offsetFromHeader)
        {
            has_change = true;
            checker.offsetFromHeader = offsetFromHeader;
        }
        if (leftOffsetButton != checker.leftOffsetButton)
        {
            has_change = true;
            checker.leftOffsetButton = leftOffsetButton;
        }

        UISprite sprite = this.GetComponent<UISprite>();

        if (sprite.width != checker.width)
        {
            has_change = true;
            checker.width = sprite.width;
        }
        if (sprite.height != checker.height)
        {
            has_change = true;
            checker.height = sprite.height;
        }
        
        if (has_change)
        {
            Init();
        }
    }
}
