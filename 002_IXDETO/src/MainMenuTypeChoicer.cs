/*
 * Three-way selector in the main menu that maps three labels to the scene types None, Lab and
 * Demo. Selecting a position moves the activeBack highlight to that label's local position,
 * darkens that label, greys the other two and records the type in currentType. The Click methods
 * also report the type to MainMenu.ChangeWorkType, while the CurrentType setter only updates the
 * visuals. SetEnable dims or restores the whole control and turns its three label colliders on or
 * off, building its component references lazily on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuTypeChoicer : MonoBehaviour
{
    public UILabel allLabel;
    public UILabel labLabel;
    public UILabel demLabel;
    public MainMenu mainMenu;

    /// <summary>
    /// Both label colors use the three-argument Color constructor, so their alpha is 1.
    /// </summary>
    private readonly Color DEFAULT_LABEL = new Color(0.6784314f, 0.6784314f, 0.6784314f);

    private readonly Color CURRENT_LABEL = new Color(0.2f, 0.2f, 0.2f);

    public MetaInfo.SceneType CurrentType
    {
        get
        {
            return currentType;
        }

        set
        {
            currentType = value;
            // Each Set*Position method assigns currentType itself, so an unlisted enum value ends
            // up stored as None through the default branch.
            switch (currentType)
            {
                case MetaInfo.SceneType.None:
                    SetFirstPosition();
                    break;
                case MetaInfo.SceneType.Lab:
                    SetSecondPosition();
                    break;
                case MetaInfo.SceneType.Demo:
                    SetThirdPosition();
                    break;
                default:
                    SetFirstPosition();
                    break;
            }
        }
    }

    private MetaInfo.SceneType currentType;

    public UISprite activeBack;

    private UISprite back;

    private List<BoxCollider> colliders;

    private bool init;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Called lazily from SetEnable, so SetEnable works even if it runs before this object's Start.
    /// </summary>
    void Init()
    {
        back = GetComponent<UISprite>();
        colliders = new List<BoxCollider>
        {
           allLabel.GetComponent<BoxCollider>(),
           labLabel.GetComponent<BoxCollider>(),
           demLabel.GetComponent<BoxCollider>()
        };
        init = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClickOnFirst()
    {
        SetFirstPosition();
        mainMenu.ChangeWorkType(currentType);
    }

    private void SetFirstPosition()
    {
        // Position changes overwrite the label colors with fully opaque ones, so after a change
        // made while the control is disabled, call SetEnable(false) again to restore the half
        // alpha.
        activeBack.gameObject.transform.localPosition = allLabel.gameObject.transform.localPosition;
        currentType = MetaInfo.SceneType.None;
        allLabel.color = CURRENT_LABEL;
        labLabel.color = DEFAULT_LABEL;
        demLabel.color = DEFAULT_LABEL;
    }

    public void ClickOnSecond()
    {
        SetSecondPosition();
        mainMenu.ChangeWorkType(currentType);
    }

    private void SetSecondPosition()
    {
        activeBack.gameObject.transform.localPosition = labLabel.gameObject.transform.localPosition;
        currentType = MetaInfo.SceneType.Lab;
        allLabel.color = DEFAULT_LABEL;
        labLabel.color = CURRENT_LABEL;
        demLabel.color = DEFAULT_LABEL;
    }

    public void ClickOnThird()
    {
        SetThirdPosition();
        mainMenu.ChangeWorkType(currentType);
    }

    private void SetThirdPosition()
    {
        activeBack.gameObject.transform.localPosition = demLabel.gameObject.transform.localPosition;
        currentType = MetaInfo.SceneType.Demo;
        allLabel.color = DEFAULT_LABEL;
        labLabel.color = DEFAULT_LABEL;
        demLabel.color = CURRENT_LABEL;
    }

    public void SetEnable(bool enable)
    {
        if (!init)
        {
            Init();
        }

        // Only alpha changes here; RGB is kept so the highlighted label stays distinguishable from
        // the others.
        if (enable)
        {
            allLabel.color = new Color(allLabel.color.r, allLabel.color.g, allLabel.color.b, 1);
            labLabel.color = new Color(labLabel.color.r, labLabel.color.g, labLabel.color.b, 1);
            demLabel.color = new Color(demLabel.color.r, demLabel.color.g, demLabel.color.b, 1);
            activeBack.color = new Color(activeBack.color.r, activeBack.color.g, activeBack.color.b, 1);
            back.color = new Color(back.color.r, back.color.g, back.color.b, 1);
        }
        else
        {
            allLabel.color = new Color(allLabel.color.r, allLabel.color.g, allLabel.color.b, 0.5f);
            labLabel.color = new Color(labLabel.color.r, labLabel.color.g, labLabel.color.b, 0.5f);
            demLabel.color = new Color(demLabel.color.r, demLabel.color.g, demLabel.color.b, 0.5f);
            activeBack.color = new Color(activeBack.color.r, activeBack.color.g, activeBack.color.b, 0.5f);
            back.color = new Color(back.color.r, back.color.g, back.color.b, 0.5f);
        }

        // With the colliders off, the three labels no longer receive clicks through them.
        colliders.ForEach(x => x.enabled = enable);
    }
}
