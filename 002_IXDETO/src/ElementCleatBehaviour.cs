/*
 * A clickable terminal of an element: it shows a glow colour, gets grid coordinates from its
 * owner, and passes releases to the owner and the connection manager once the owner is placed.
 */
using UnityEngine;

public class ElementCleatBehaviour : MonoBehaviour
{
    public ElementBehaviour OwnerElement;

    public void SetWhite()
    {
        // Blue is the glow Start applies.
        SetColor(Color.blue);
    }
    
    public void SetOrange()
    {
        SetColor(new Color(255f/255f, 69f/255f, 0f/255f));
    }
    
    public void SetGreen()
    {
        SetColor(Color.green);
    }

    public int[] Coordinates()
    {
        return OwnerElement.GetCoordinatesByCleat(this);
    }

    public PlaygroundPoint Point()
    {
        // Coordinates is called twice, and each call recomputes the owner's position.
        return Playground.Instance.GetPointByCoordinates(Coordinates()[0], Coordinates()[1]);
    }
    
    void Start()
    {
        SetWhite();
    }

    void Update()
    {
    }

    private void OnMouseUp()
    {
        if (!Playground.Instance.IsElementPlaced(OwnerElement))
            return;
        OwnerElement.ClickOnCleat(this);
        Playground.Instance.PlaygroundConnectionManager.ClickOnCleat(this);
    }
    
    private void SetColor(Color source)
    {
        var material = GetComponent<Renderer>().material;
        string propName = "_ColorGlow";
        // The source alpha is ignored and the glow is always 30% opaque. Reading .material gives
        // this renderer its own material instance.
        var dest = new Color(source.r, source.g, source.b);
        dest.a = 0.3f;
        material.SetColor(propName,dest);
    }
}
