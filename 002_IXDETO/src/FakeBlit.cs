/*
 * Copies the rendered camera image unchanged to its destination.
 */
using UnityEngine;

public class FakeBlit : MonoBehaviour
{
    void OnRenderImage (RenderTexture src, RenderTexture dest)
    {
        Graphics.Blit (src, dest);
    }
}
