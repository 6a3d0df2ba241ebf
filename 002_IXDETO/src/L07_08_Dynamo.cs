/*
 * Shows or hides two dynamometer objects and sets the height of a tools object, either at once or
 * through a coroutine that eases it toward the target.
 */
using System.Collections;
using UnityEngine;

public class L07_08_Dynamo : MonoBehaviour
{
    public GameObject FirstDynamo;
    public GameObject SecondDymano;
    public GameObject Tools;

    private Coroutine moveToolsRoutine;

    public void FirstDymanoVisible(bool visible)
    {
        if (FirstDynamo != null)
            FirstDynamo.active = visible;
    }

    public void SecondDymanoVisible(bool visible)
    {
        if (SecondDymano != null)
            SecondDymano.active = visible;
    }

    /// <summary>
    /// Heights outside the open range 0 to 1, including 0 and 1 themselves, are ignored without
    /// notice.
    /// </summary>
    public void SetToolsHeight(float height)
    {
        if (height > 0 && height < 1)
        {
            var localPosition = Tools.transform.localPosition;
            localPosition.y = height;
            Tools.transform.localPosition = localPosition;
        }
    }

    public void MoveToolsToNewHeight(float height)
    {
        if (height > 0 && height < 1)
        {
            // Stops a move still in progress, so two routines never pull the tools toward
            // different heights.
            if (moveToolsRoutine != null)
                StopCoroutine(moveToolsRoutine);
            moveToolsRoutine = StartCoroutine(MoveTools(height));
        }
    }

    public IEnumerator MoveTools(float height)
    {
        Vector3 locPosition = Tools.transform.localPosition;
        Vector3 desirePosition = new Vector3(locPosition.x, height, locPosition.z);

        while (Vector3.Distance(Tools.transform.localPosition, desirePosition) > 0.01)
        {
            // Slerp with t = 0.2 × deltaTime covers only a small share of the gap each frame, so
            // the move slows as it nears the target and ends once within 0.01.
            Tools.transform.localPosition = Vector3.Slerp(Tools.transform.localPosition, desirePosition, 0.2f * Time.deltaTime);
            
            yield return new WaitForEndOfFrame();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
