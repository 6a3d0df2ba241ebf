/*
 * One option row of a DropChoicer. It shows its value in a label and passes clicks to its owning
 * choicer. Each frame, in the editor too, it refits the label when leftOffSet changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DropChoicerButton : MonoBehaviour
{
    public DropChoicer choicer;
    public UILabel label; 
    public float leftOffSet;
    
    float oldLeftOffSet;

    public float LeftOffSet
    {
        get
        {
            return leftOffSet;
        }
        set
        {
            leftOffSet = value;
            CheckLeftOffSet();
        }
    }

    public string Value
    {
        // With no label assigned, reading gives an empty string and writing does nothing.
        get { return label != null ? label.text : string.Empty; }
        set
        {
            if (label != null)
            {
                label.text = value;
            }
        }
    }

    void Start()
    {
    
    }


    void Update()
    {
        CheckLeftOffSet();
    }

    void OnClick()
    {
        if (choicer != null)
        {
            choicer.ClickOnButton(this); 
        }
    }

    void CheckLeftOffSet()
    {
        if (leftOffSet != oldLeftOffSet)
        {
            RecalculateOffset();
            oldLeftOffSet = leftOffSet;
        }
    }

    public void RecalculateOffset()
    {
        // Works on the first UILabel among the children, inactive ones included. With sprite width
        // 200 and offset 10, the label is 190 wide and sits at x = -95 + 5 = -90.
        UILabel mLabel = this.GetComponentsInChildren<UILabel>(true)[0];
        UISprite mSprite = this.GetComponent<UISprite>();
            
        mLabel.width = (int) (mSprite.width  - leftOffSet);
        mLabel.transform.localPosition = new Vector3(-mLabel.width / 2 + leftOffSet / 2, 0, 0);
    }
}
