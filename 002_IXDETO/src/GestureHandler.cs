/*
 * Turns a two-finger pinch into a zoom value and sets CamManager.DepthScale to its inverse. Each
 * frame with two or more touches compares the distance between the first two touches with the last
 * frame's, scales the change by the screen diagonal, and raises OnZoomIn when the fingers close or
 * OnZoomOut when they spread.
 */
using UnityEngine;
using System;

using Vuforia;

public class GestureHandler : MonoBehaviour
{
    private float oldZoomDistance = 0.0f;
    private float currentZoom = 1.0f;
    private float ScreenDiagonal; 


    public Action<float,float> OnZoomOut = (float oldValue, float currentValue) => {};
    public Action<float,float> OnZoomIn = (float oldValue, float currentValue) => {};

    void Start () 
    {
        // Finger movement is divided by this diagonal, so a move as long as the whole screen
        // diagonal changes the zoom by 1.
        ScreenDiagonal = (float)Math.Sqrt (Math.Pow (Screen.height, 2) + Math.Pow (Screen.width, 2)); 

        OnZoomIn += (float oldValue, float currentValue) =>
            {
                // A zoom value of 0 would give infinity here, so pinching in never lets the value reach 0.
                CamManager.DepthScale = 1 / currentValue;
            };
        
        #region zoomOutMethods
        OnZoomOut += (float oldValue, float currentValue) =>
            {
                CamManager.DepthScale = 1 / currentValue;
            };
        #endregion

    }


	void Update () 
    {
        if (Input.touchCount >= 2) 
        { 
            #region zoomIn
            Vector2 touchOne = Input.GetTouch(0).position;
            Vector2 touchTwo = Input.GetTouch(1).position;
            float computedDistance = Vector2.Distance (touchOne, touchTwo);

            // A stored distance of 0 marks the first frame of a pinch, which only records the
            // distance. On 1920x1080 (diagonal about 2203), fingers going from 600 to 380 px apart
            // lower the zoom from 1.0 to 0.9, so DepthScale becomes about 1.11.
            if (oldZoomDistance != 0)
            {
                
                float tmpValue = currentZoom;
                if (oldZoomDistance > computedDistance) 
                {
                    tmpValue = tmpValue - Math.Abs(oldZoomDistance - computedDistance) / ScreenDiagonal; 
                    if (tmpValue <= 0)
                    {
                        tmpValue = currentZoom;
                    }
                    OnZoomIn(currentZoom,tmpValue);
                } 
                else 
                {
                    tmpValue = tmpValue + Math.Abs(oldZoomDistance - computedDistance) / ScreenDiagonal; 
                    OnZoomOut(currentZoom,tmpValue);
                }
                currentZoom = tmpValue;
            }
            oldZoomDistance = computedDistance;
            #endregion
        }
        else
        {
            // Lifting a finger ends the pinch, so the next two-finger touch starts fresh.
            oldZoomDistance = 0;
        }
	}
}
