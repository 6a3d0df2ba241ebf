/*
 * Builds a screen-sized overlay texture that is MainBackColor everywhere except a transparent
 * rectangle centred on the screen, and assigns it to UiTexture. OnChangeScreenSize recomputes the
 * rectangle from Width and Height. Setting gen runs a one-off regeneration on the next Update,
 * also in the editor because of ExecuteInEditMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MarkerDetectionBackGenerator : MonoBehaviour
{
    public UITexture UiTexture;

    public Color MainBackColor = Color.black;

    public int Width = 100;

    public int Height = 100;

    public bool gen;

    public int minX;
    public int maxX; 
    public int minY;
    public int maxY;

    public int centerX;
    public int centerY;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (gen)
        {
            GenerateTexture();
            gen = false;
        }
    }

    void GenerateTexture()
    {
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
        for (int i = 0; i < Screen.width; i++)
        {
            for (int j = 0; j < Screen.height; j++)
            {
                if (IsInZone(i, j))
                {
                    texture.SetPixel(i, j, Color.clear);
                }
                else
                {
                    texture.SetPixel(i, j, MainBackColor);
                }
            }
        }

        texture.Apply();
        UiTexture.mainTexture = texture;
        UiTexture.MakePixelPerfect();
    }

    bool IsInZone(int x, int y)
    {
        // Strict bounds: the edge pixels at minX, maxX, minY and maxY stay opaque.
        return (x > minX && x < maxX && y > minY && y < maxY);
    }

    public void OnChangeScreenSize()
    {
        centerX = Screen.width / 2;
        centerY = Screen.height / 2;

        // Example: a 1920x1080 screen with Width 600 and Height 450 gives x from 660 to 1260 and y
        // from 315 to 765; integer halving drops the odd pixel of odd sizes.
        minX = centerX - Width / 2;
        maxX = centerX + Width / 2;
        minY = centerY - Height / 2;
        maxY = centerY + Height / 2;

        GenerateTexture();
    }
}
