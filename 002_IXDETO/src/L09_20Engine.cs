/*
 * Each time the one-shot activateNextTexture flag is set, both the spector and board renderers
 * move on to the next of six textures (Ar, H, He, Kr, Ne, Xe). NextTexture advances and wraps the
 * shared numberTex index before NextBoardTex reads it. Because of that order, both renderers show
 * the same entry. Calling them the other way round would leave the board one step behind.
 */
using UnityEngine;

public class L09_20Engine : MonoBehaviour
{
    public GameObject spector;
    public GameObject board;
    public Texture Ar;
    public Texture H;
    public Texture He;
    public Texture Kr;
    public Texture Ne;
    public Texture Xe;

    public bool activateNextTexture;
    int numberTex;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (activateNextTexture)
        {
            // NextTexture must run first, because it is the method that advances numberTex.
            NextTexture();
            NextBoardTex();
            activateNextTexture = false;
        }
    }
    private void NextTexture()
    {
        Debug.Log(numberTex);
        // numberTex starts at 0 and is incremented before it is used. So the first trigger shows H
        // (index 1), and Ar comes back only after wrapping from 5 to 0.
        numberTex++;
        if (numberTex > 5)
        {
            numberTex = 0;
        }
        switch (numberTex)
        {
            case 0:
                // Renderer.material gives this renderer its own material instance, so the texture
                // change does not reach other objects that share the original material.
                spector.GetComponent<Renderer>().material.SetTexture("_MainTex", Ar);
                break;
            case 1:
                spector.GetComponent<Renderer>().material.SetTexture("_MainTex", H);
                break;
            case 2:
                spector.GetComponent<Renderer>().material.SetTexture("_MainTex", He);
                break;
            case 3:
                spector.GetComponent<Renderer>().material.SetTexture("_MainTex", Kr);
                break;
            case 4:
                spector.GetComponent<Renderer>().material.SetTexture("_MainTex", Ne);
                break;
            case 5:
                spector.GetComponent<Renderer>().material.SetTexture("_MainTex", Xe);
                break;
        }
    }
    private void NextBoardTex()
    {
        switch (numberTex)
        {
            case 0:
                board.GetComponent<Renderer>().material.SetTexture("_MainTex", Ar);
                break;
            case 1:
                board.GetComponent<Renderer>().material.SetTexture("_MainTex", H);
                break;
            case 2:
                board.GetComponent<Renderer>().material.SetTexture("_MainTex", He);
                break;
            case 3:
                board.GetComponent<Renderer>().material.SetTexture("_MainTex", Kr);
                break;
            case 4:
                board.GetComponent<Renderer>().material.SetTexture("_MainTex", Ne);
                break;
            case 5:
                board.GetComponent<Renderer>().material.SetTexture("_MainTex", Xe);
                break;
        }
    }
}
