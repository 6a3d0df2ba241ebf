/*
 * Steps a model through four display stages. The setters choose the animation and the visibility
 * of arrows and magnet lines, and each one resets clickCount. NONE plays idle with everything
 * hidden, FIRST plays default, SECOND shows the arrows and lines and loops Take 001, and THIRD
 * lets that clip end instead of looping. In THIRD, mouse clicks on the object play a rotate clip,
 * but only when no animation is playing.
 */
using UnityEngine;

public class ElecticMotorBuilding : MonoBehaviour {

    public enum Stage : int { NONE = 0, FIRST = 1 , SECOND = 2, THIRD = 3 };

    private Stage currentStage = Stage.NONE;
    public Stage CurrentStage {
        get {
            return currentStage;
        }
    }
    public GameObject arrowsStorage;
    public GameObject magnetLines;
    private int clickCount = 0;

    // Use this for initialization
    void Start () {
        SetNoneStage();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetNoneStage()
    {
        SetVisibleAllArrows(false);
        SetVisibleMagnetLine(false);
        GetComponent<Animation>().Play("idle");
        currentStage = Stage.NONE;
        clickCount = 0;
    }

    public void SetFirstStage()
    {
        SetVisibleAllArrows(false);
        SetVisibleMagnetLine(false);
        GetComponent<Animation>().Play("default");
        GetComponent<Animation>().playAutomatically = true;
        currentStage = Stage.FIRST;
        clickCount = 0;
    }

    public void SetSecondStage()
    {
        SetVisibleAllArrows(true);
        SetVisibleMagnetLine(true);

        GetComponent<Animation>()["Take 001"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>().Play("Take 001");
        GetComponent<Animation>().playAutomatically = true;
        currentStage = Stage.SECOND;
        clickCount = 0;
    }

    public void SetThirdStage()
    {
        // Switching to Once lets the looping clip finish its current pass and stop, after which
        // isPlaying turns false and clicks are accepted.
        GetComponent<Animation>()["Take 001"].wrapMode = WrapMode.Once;
        currentStage = Stage.THIRD;
        clickCount = 0;
    }

    private void SetVisibleAllArrows(bool visible)
    {
        for (int i = 0; i < arrowsStorage.transform.childCount; i++)
        {
            Transform curTransform = arrowsStorage.transform.GetChild(i);
            // Only children whose name contains Cone are toggled; other children of arrowsStorage
            // keep their state.
            if (curTransform.name.Contains("Cone"))
            {
                curTransform.gameObject.SetActive(visible);
            }
        }
    }

    private void SetVisibleMagnetLine(bool visible)
    {
        magnetLines.SetActive(visible);
    }

    void OnMouseUp()
    {
        if ((currentStage == Stage.THIRD) && (GetComponent<Animation>().isPlaying == false))
        {
            // clickCount mod 4 cycles the clips: clicks 0 to 4 play rotate1, rotate2, rotate3,
            // rotate4, then rotate1 again.
            switch (clickCount % 4)
            {
                case 0:
                    GetComponent<Animation>().Play("rotate1");
                    break;
                case 1:
                    GetComponent<Animation>().Play("rotate2");
                    break;
                case 2:
                    GetComponent<Animation>().Play("rotate3");
                    break;
                case 3:
                    GetComponent<Animation>().Play("rotate4");
                    break;
            }
            
            clickCount++;
        }
    }
}
