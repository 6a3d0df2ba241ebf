/*
 * Cycles a lighting demo through pairs of texture and caption. Start resolves each materialInBoxID
 * into display text through the StringInitializator singleton and shows the first caption. It also
 * blacks out both tint materials and puts texture 0 on both lighting materials. StartScene lights
 * the tints and advances one entry, and NextStage advances again; both update the two textures and
 * the TextMesh caption from the same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Demo_09_17_logic : Demo
{
    public Texture2D[] inDemoTexture;

    public string[] materialInBoxID;

    public TextMesh output;

    private int actIndx = 0;

    private List<string> materialInBox = new List<string>();

    public Material lighting;
    public Material deskLight;

    public Material lightMaterial;
    public Material lightInMtl;

    private Color baseColor;
    void Start()
    {
        foreach (var item in materialInBoxID)
        {
            materialInBox.Add(MonoSingleton<StringInitializator>.instance.GetStringById(item).Value);
        }
        // Captions and textures share actIndx, so materialInBoxID needs at least as many entries
        // as inDemoTexture.
        output.text = materialInBox[actIndx];
        
        baseColor = lightMaterial.GetColor("_TintColor");
        lightInMtl.SetColor("_TintColor", Color.black);
        // This overwrite means TurnLight applies opaque white, not the tint read on the line
        // above.
        baseColor = new Color(1f, 1f, 1f, 1f);
        lightMaterial.SetColor("_TintColor", Color.black);
        lighting.SetTexture("_MainTex", inDemoTexture[actIndx]);
        deskLight.SetTexture("_MainTex", inDemoTexture[actIndx]);
    }

    private void switchText()
    {
        if (actIndx < inDemoTexture.Length - 1)
        {
            actIndx++;
            lighting.SetTexture("_MainTex", inDemoTexture[actIndx]);
            deskLight.SetTexture("_MainTex", inDemoTexture[actIndx]);
        }
        else
        {
            // Wrapping goes to index 1, so entry 0 appears only at start; e.g. with 4 textures the
            // order is 0,1,2,3,1,2,3.
            actIndx = 1;
            lighting.SetTexture("_MainTex", inDemoTexture[actIndx]);
            deskLight.SetTexture("_MainTex", inDemoTexture[actIndx]);
        }
    }

    public void TurnLight()
    {
       lightMaterial.SetColor("_TintColor", baseColor);
    }


    public void StartScene()
    {
        lightInMtl.SetColor("_TintColor", Color.white);
        TurnLight();
        switchText();
        output.text = materialInBox[actIndx];
    }

    public void NextStage()
    {
        switchText();
        output.text = materialInBox[actIndx];
    }

}
