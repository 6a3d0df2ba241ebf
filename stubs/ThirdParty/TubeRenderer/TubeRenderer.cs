// Stand-in for the TubeRenderer script, which can't be had here: keeps the tube's vertices and cross segments the game sets and draws nothing.
using System;
using UnityEngine;

[Serializable]
public class TubeVertex
{
    public Vector3 point;
}

public class TubeRenderer : MonoBehaviour
{
    public TubeVertex[] vertices = new TubeVertex[0];
    public int crossSegments;
}
