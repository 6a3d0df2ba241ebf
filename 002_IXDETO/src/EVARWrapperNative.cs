/*
 * Exposes the native ARWrapper library to C# through P/Invoke declarations, each paired with a
 * public static method that forwards its arguments. FlipTexture is the one wrapper that reorders
 * them. Inputs such as marker bytes, calibration bytes and camera frames go in as IntPtr plus a
 * size. The callers in EVAugmentReality pin the managed array for the length of each call. Results
 * come back one scalar at a time: the projection matrix by element index, and each marker's
 * detection flag, position and rotation components by marker index.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
public class EVARWrapperNative
{
    
    #region C Import
    
    [DllImport("ARWrapper")]
    private static extern void addArucoMarker (IntPtr markerYamlByteArray, int length);
    [DllImport("ARWrapper")]
    private static extern void addNaturalMarker (int width, int height, IntPtr byteArrayPt);
    [DllImport("ARWrapper")]
    private static extern void clearArucoMarkers();
    [DllImport("ARWrapper")]
    private static extern void clearNaturalMarkers();
    [DllImport("ARWrapper")]
    private static extern void release ();
    [DllImport("ARWrapper")]
    private static extern double getProjectionMatrix(int i);    
    [DllImport("ARWrapper")]
    private static extern void createProjectionMatrix (IntPtr CamProjSettings, int length, int screenWidht, int screenHeight, double gNear, double gFar, bool invert);
    [DllImport("ARWrapper")]
    private static extern int getMarkersCount();
    [DllImport("ARWrapper")]
    private static extern bool isBoardDetected(int i);    
    [DllImport("ARWrapper")]
    private static extern double getXPos(int i);    
    [DllImport("ARWrapper")]
    private static extern double getYPos(int i);    
    [DllImport("ARWrapper")]
    private static extern double getZPos(int i);    
    [DllImport("ARWrapper")]
    private static extern double getWRot(int i);    
    [DllImport("ARWrapper")]
    private static extern double getXRot(int i);    
    [DllImport("ARWrapper")]
    private static extern double getYRot(int i);    
    [DllImport("ARWrapper")]
    private static extern double getZRot(int i);    
    [DllImport("ARWrapper")]
    private static extern void setTimeFromUnity(float t);
    [DllImport("ARWrapper")]
    private static extern void updateTexture (int widht, int height, IntPtr byteArrayPt);
    [DllImport("ARWrapper")]
    private static extern void startThread();
    [DllImport("ARWrapper")]
    private static extern void flipTexture (int flipCode, int width, int height, IntPtr byteArrayPtr);
    [DllImport("ARWrapper")]
    private static extern void setMarkerType (int mType);
    #endregion

    #region C# API

    /// <summary>
    /// Takes a pointer to one Aruco marker asset's bytes and their count. EVAugmentReality pins
    /// each TextAsset's byte array only around this call.
    /// </summary>
    public static void AddArucoMarker(IntPtr markerYamlByteArray, int length)
    {
        addArucoMarker(markerYamlByteArray, length);
    }
    
    /// <summary>
    /// The pointer is to a Color32 array from Texture2D.GetPixels32, so it holds width * height
    /// pixels.
    /// </summary>
    public static void AddNaturalMarker(int width, int height, IntPtr byteArrayPt)
    {
        addNaturalMarker(width, height, byteArrayPt);
    }

    public static void ClearArucoMarkers()
    {
        clearArucoMarkers();
    }

    public static void ClearNaturalMarkers()
    {
        clearNaturalMarkers();
    }

    public static void Release()
    {
        release ();
    }
    
    /// <summary>
    /// Returns one element of the matrix made by CreateProjectionMatrix, so it is only read after
    /// that call. SetCameraMatix reads indices 0 to 15 in order.
    /// </summary>
    public static double GetProjectionMatrix(int i)
    {
        return getProjectionMatrix(i);
    }

    /// <summary>
    /// EVAugmentReality passes the calibration asset bytes, Screen.width and Screen.height, the
    /// Camera's near and far clip planes, and invert set to true.
    /// </summary>
    public static void CreateProjectionMatrix(IntPtr camProjSettings, int length, int screenWidht, int screenHeight,
                                              double gNear, double gFar, bool invert)
    {
        createProjectionMatrix(camProjSettings, length, screenWidht, screenHeight, gNear, gFar, invert);
    }


    public static int GetMarkersCount()
    {
        return getMarkersCount();
    }
    
    /// <summary>
    /// The pose queries from here on take a marker index. EVTrackableStrategy polls all of them
    /// once per late update for its own index.
    /// </summary>
    public static bool IsBoardDetected(int i)
    {
        return isBoardDetected(i);
    }

    public static double GetXPos(int i)
    {
        return getXPos(i);
    }


    public static double GetYPos(int i)
    {
        return getYPos(i);
    }


    public static double GetZPos(int i)
    {
        return getZPos(i);
    }


    /// <summary>
    /// Rotation comes back as four separate components. The caller assembles them as
    /// Quaternion(GetXRot, GetYRot, GetZRot, GetWRot).
    /// </summary>
    public static double GetWRot(int i)
    {
        return getWRot(i);
    }


    public static double GetXRot(int i)
    {
        return getXRot(i);
    }


    public static double GetYRot(int i)
    {
        return getYRot(i);
    }


    public static double GetZRot(int i)
    {
        return getZRot(i);
    }

    public static void SetTimeFromUnity(float t)
    {
        setTimeFromUnity(t);
    }

    /// <summary>
    /// Sends one webcam frame as Color32 pixels with its size. It is called only at end of frame,
    /// and only when the webcam reported a new frame.
    /// </summary>
    public static void UpdateTexture(int widht, int height, IntPtr byteArrayPt)
    {
        updateTexture(widht, height, byteArrayPt);
    }

    public static void StartThread()
    {     
        startThread();
    }

    /// <summary>
    /// flipCode is the last parameter here but the first native argument. Callers must use this
    /// order, not the native one.
    /// </summary>
    public static void FlipTexture(int width, int height, IntPtr byteArrayPtr, int flipCode)
    {
        flipTexture(flipCode, width, height, byteArrayPtr);
    }

    /// <summary>
    /// EVAugmentReality.MarkerDetector passes 1 for Aruco and 0 for Natural.
    /// </summary>
    public static void SetMarkerType(int mType)
    {
        setMarkerType(mType);
    }

    #endregion
}
