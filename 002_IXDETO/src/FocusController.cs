/*
 * Tracks which IFocusable holds focus. It calls OnLostFocus on the old holder before
 * OnReceiveFocus on the new one. On each left mouse release it casts a ray from uiCamera, and if
 * the nearest hit is not on NGUILayer, focus moves to the shared Dummy, which takes focus from the
 * current holder.
 */
using UnityEngine;

public class FocusController : MonoBehaviour, GUIManager.IGUIComponent
{
    public interface IFocusable
    {
        void OnReceiveFocus();
        void OnLostFocus();
    }

    IFocusable currentFocus;
    public Camera uiCamera;

    //for unfocus
    public class IFocusableDummy : IFocusable
    {
        public void OnReceiveFocus()
        {}
        public void OnLostFocus()
        {}
    }
    public static IFocusableDummy Dummy = new IFocusableDummy();
    public void Focus(IFocusable applicant)
    {
        // A null applicant is ignored, and refocusing the current holder triggers no callbacks.
        if (applicant == null)
        {
            return;
        }

        if (currentFocus != null && currentFocus == applicant)
        {
            return;
        }

        if (currentFocus != null)
        {
            currentFocus.OnLostFocus();
        }
        currentFocus = applicant;
        currentFocus.OnReceiveFocus();
    }

    public bool IsCurrentFocus(IFocusable checkable)
    {
        return currentFocus == checkable;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);
            
            RaycastHit hit;


            // Only the nearest collider is tested, so a UI hit behind a non-UI object still moves
            // focus away.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.layer == LayerMask.NameToLayer("NGUILayer"))
                {
                    return;
                }
            }

            Focus(Dummy);
        }
    }

    public void Default()
    {
        Focus(Dummy);
    }
}
