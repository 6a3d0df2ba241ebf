/*
 * When the Editor draws gizmos, copies the renderer's lightmap index and scale-offset into public
 * fields for inspection.
 */
using UnityEngine;

public class Tiling : MonoBehaviour
{
    public int LightMapIndexNumber;
    public Vector4 LightMapOffset;

    void OnDrawGizmos()
    {
        LightMapIndexNumber = gameObject.GetComponent<Renderer>().lightmapIndex;
        LightMapOffset = gameObject.GetComponent<Renderer>().lightmapScaleOffset;
    }
}
