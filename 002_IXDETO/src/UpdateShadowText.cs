/*
 * Copies this object's TextMesh text into the Shadow TextMesh at Start and again every frame, so
 * the shadow shows the same string.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class UpdateShadowText : MonoBehaviour
{
    public TextMesh Shadow;
    private TextMesh current;

    private string strValue;
    private string tempStr;

    void Start ()
	{
	    current = GetComponent<TextMesh>();
        strValue = current.text;
        Shadow.text = current.text;
    }
	
	void Update ()
	{
	    Shadow.text = current.text;
    }
}
