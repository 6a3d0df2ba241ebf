/*
 * For each camera that renders this object, sets the material's _RenderToTexture flag to 1 when
 * that camera targets a render texture, and to 0 otherwise.
 */
using UnityEngine;

public class ChangeSwapV : MonoBehaviour
{
    public Material VideoBackgroudMaterial;

    void OnWillRenderObject()
    {
        if (Camera.current.targetTexture != null)
        {
            VideoBackgroudMaterial.SetInt("_RenderToTexture", 1);
        }
        else
        {
            VideoBackgroudMaterial.SetInt("_RenderToTexture", 0);
        }
    }
}
