// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UITexture, a widget drawing one texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;

    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex == null)
            return;
        width = tex.width;
        height = tex.height;
    }
}
