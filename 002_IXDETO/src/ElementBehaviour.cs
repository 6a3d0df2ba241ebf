/*
 * Base behaviour for circuit elements that are dragged from a palette onto a playground grid.
 * Start registers the element with the playground, zoom zones, touch handlers and palette, names
 * it, and then runs the subclass's CustomStart and UpdateIndicators. Dragging follows the pointer;
 * releasing either snaps the element to the nearest free grid point or destroys it. After a
 * placement or destruction a fresh palette sample may be spawned at the stored start position.
 * Subclasses supply the model element, prefab name and sample limits through the virtual hooks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CircuitLib;
using UnityEngine;

public class ElementBehaviour : MonoBehaviour
{
    public PlaygroundPoint CurrentPoint { get; set; }

    /// <summary>
    /// CleatA is one column to the right and CleatB one to the left of the element's point; element
    /// at (4,2) gives (5,2) and (3,2). Any other cleat gets the element's own point.
    /// </summary>
    public int[] GetCoordinatesByCleat(ElementCleatBehaviour cleat)
    {
        var coord = Playground.Instance.GetPlaygroundPointCoordinates(CurrentPoint);
        if (cleat == CleatA)
            return new[] {coord[0] + 1, coord[1]};
            if (cleat == CleatB)
                return new[] {coord[0] - 1, coord[1]};
                return coord;
    }

    public ElementCleatBehaviour CleatA;
    public ElementCleatBehaviour CleatB;

    public virtual void OnCreateConnectionWithElement(PlaygroundConnection connection)
    {
    }

    public virtual void OnDestroyConnectionWithElement(PlaygroundConnection connection)
    {
    }

    public virtual void ClickOnCleat(ElementCleatBehaviour cleat)
    {
    }

    public virtual CircuitLib.Element GetCalculableElement()
    {
        return null;
    }

    public virtual void CustomStart()
    {
    }

    public virtual void CustomUpdate()
    {
    }

    public virtual void UpdateIndicators()
    {
    }

    /// <summary>
    /// Let other code run the same press, drag and release logic that Unity's mouse messages
    /// trigger.
    /// </summary>
    public void EmulateMouseDown()
    {
        OnMouseDown();
    }

    public void EmulateMouseUp()
    {
        OnMouseUp();
    }

    public void EmulateMouseDrag()
    {
        OnMouseDrag();
    }

    /// <summary>
    /// Subclasses build their model element in CustomStart, so this does nothing before then.
    /// </summary>
    public void InvalidateName()
    {
        if (GetCalculableElement() != null)
        {
            GetCalculableElement().Name = gameObject.name;
        }
    }

    public void ShortCircuit()
    {
        StartCoroutine(AnimateShortCircuit());
    }

    /// <summary>
    /// The wasDestroyed flag turns repeat calls into no-ops.
    /// </summary>
    public void DestroyElement()
    {
        if (wasDestroyed)
            return;
        
        // Read before DestroyImmediate because the replacement sample is spawned with these values
        // after the object is gone.
        var currentParent = transform.parent;
        var currentStartPosition = startPosition;
        var currentRotation = transform.rotation;
        
        Playground.Instance.PlaygroundConnectionManager.OnElementRemoved(this);
        Playground.Instance.ZoomZoneManager.OnElementRemoved(this);
        foreach (var touchHandler in FindObjectsOfType<CircuitLIbrary.PlaygroundTouchHandler>())
            touchHandler.UnSubscribe(this);
        DestroyImmediate(gameObject);
        wasDestroyed = true;
        
        // DestroyImmediate has already run, so this element no longer counts. A sample is spawned
        // if none of this kind remain, or if every remaining one is on the playground.
        if (SamplesCount() == 0 || HaveNoSampleInPalette())
        {
            CreateNewSample(currentParent,currentStartPosition,currentRotation);
        }
    }


    /// <summary>
    /// Local position recorded in Start; replacement samples appear here.
    /// </summary>
    private Vector3 startPosition;

    private bool wasDestroyed;

    /// <summary>
    /// Rotation is applied on top of the prefab's current local rotation.
    /// </summary>
    protected void CheckConfig(PlaygroundConfigurator.BaseConfig config)
    {
        transform.localRotation *= Quaternion.Euler(config.InitRotation);
    }

    protected virtual bool DisableDrag()
    {
        return !Playground.Instance.IsActived;
    }

    protected virtual int SamplesCount()
    {
        return FindObjectsOfType<ElementBehaviour>().Length;
    }

    /// <summary>
    /// With the base value of 0, CreateNewSample never spawns anything.
    /// </summary>
    protected virtual int MaxSamplesCount()
    {
        return 0;
    }

    protected virtual bool HaveNoSampleInPalette()
    {
        return false;
    }

    /// <summary>
    /// True when no object of type T exists or all of them are placed, meaning none is waiting in
    /// the palette.
    /// </summary>
    protected bool CheckHaveNoSampleInPalette<T>() where T:ElementBehaviour
    {
        var elements = FindObjectsOfType<T>().ToList();
        if (elements.Count == 0)
            return true;
        return elements.TrueForAll(x => Playground.Instance.IsElementPlaced(x));
    }

    protected virtual string PrefabName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Set on press; its depth (z) is reused while dragging so the pointer maps to the element's
    /// original distance from the camera.
    /// </summary>
    private Vector3 screenPoint;

    private bool isMovement;

    private void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
    }

    protected void SetStartPosition(Vector3 position)
    {
    }

    private void OnMouseDrag()
    {
        if (DisableDrag())
            return;

        // The playground hears about start of movement once per drag, and only for an element that
        // was already placed; OnMouseUp resets the flag.
        if (!isMovement)
        {
            isMovement = true;
            if (Playground.Instance.IsElementPlaced(this))
            {
                Playground.Instance.OnElementStartMovement(this);
            }
        }
        
        Playground.Instance.PlaygroundConnectionManager.OnElementMovement(this);

        // In AR the element moves in world x and y and its local z is pinned to -0.25. Otherwise
        // it moves in world x and z at its current height, with local z set to 0.
        if (CamManager.ARActive)
        {
            var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
            transform.position = new Vector3(curPosition.x, curPosition.y, transform.position.z);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.25f);
        }
        else
        {
            var curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
            var curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
            transform.position = new Vector3(curPosition.x, transform.position.y, curPosition.z);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
        }
    }

    private void OnMouseUp()
    {
        if (DisableDrag())
            return;
        isMovement = false;
        if (IsAbovePlayground())
        {
            Debug.Log("IsAbovePlayground");
            if (
                Playground.Instance.GetNearestFreePlaygroundPoint(transform,
                    out var point))
            {
                var playgroundPositionPoint = point.Point;
                // The grid point is in playground space (x, y, 0) and is converted to world space.
                transform.position =
                    Playground.Instance.transform.TransformPoint(new Vector3
                        {
                            x = playgroundPositionPoint.x, y = playgroundPositionPoint.y, z = 0
                        }); 
              var position = transform.localPosition;   
              transform.localPosition = position;
              CurrentPoint = point;
              Playground.Instance.OnElementBehaviourPlaced(this);
              Playground.Instance.PlaygroundConnectionManager.OnElementPlaced(this);
              wasPlaced = true;
              // Refills the palette from the stored start position; MaxSamplesCount may stop this.
              CreateNewSample(transform.parent, startPosition, transform.rotation);
            }
            else
            {
               DestroyElement();
            }
        }
        else
        {
            DestroyElement();
        }
    }

    void Start()
    {
        Playground.Instance.AddElementBehaviour(this);
        Playground.Instance.ZoomZoneManager.OnElementAdd(this);
        foreach (var touchHandler in FindObjectsOfType<CircuitLIbrary.PlaygroundTouchHandler>())
            touchHandler.Subscribe(this);
        startPosition = transform.localPosition;
        // The count includes this object, so the third lamp is named "Lamp3". Subclasses use count
        // minus one as their config index.
        name = PrefabName() + SamplesCount();
        // The name is set before CustomStart, so subclasses can copy it into their model element.
        InvalidateName();
        CustomStart();
        UpdateIndicators();
        Playground.Instance.Palette.ElementCreate(this);
    }

    void OnDestroy()
    {
    }

    private bool wasPlaced;

    void Update()
    {
        CustomUpdate();
    }

    /// <summary>
    /// The element's own collider is switched off so the ray cannot hit it. The ray starts one unit
    /// ahead along forward, points backwards, and reaches up to 50 units on the CircuitPlayground
    /// layer only. The collider is re-enabled on both return paths.
    /// </summary>
    bool IsAbovePlayground()
    {
        GetComponent<Collider>().enabled = false;
        Ray ray = new Ray(transform.position + transform.forward.normalized,
            transform.forward.normalized * -10);

        if (Physics.Raycast(ray, out var hitInfo, 50, LayerMask.GetMask("CircuitPlayground")))
        {
            var playground = hitInfo.transform.GetComponent<Playground>();
            if (playground!=null)
            {
                GetComponent<Collider>().enabled = true;
                return true;
            }
        }

        GetComponent<Collider>().enabled = true;
        return false;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        // Draws the same ray IsAbovePlayground casts, for viewing in the scene editor.
        Gizmos.DrawRay(transform.position + transform.forward.normalized, transform.forward.normalized * -10);
    }

    /// <summary>
    /// Does nothing once this kind's count reaches MaxSamplesCount. Otherwise it loads the prefab
    /// named by PrefabName from Resources and names it the same way Start does.
    /// </summary>
    void CreateNewSample(Transform parent, Vector3 localStartPosition, Quaternion rotation)
    {
        if (SamplesCount() >= MaxSamplesCount())
            return;
        var go = Instantiate(Resources.Load(PrefabName())) as GameObject;
        var bahaviour = go.GetComponent<ElementBehaviour>();
        bahaviour.name = PrefabName() + SamplesCount();
        bahaviour.InvalidateName();
        bahaviour.transform.parent = parent;
        bahaviour.transform.localPosition = localStartPosition;
        bahaviour.transform.rotation = rotation;
    }

    private IEnumerator AnimateShortCircuit()
    {
        // Spawns three effects 0.1 seconds apart.
        for (var i = 0; i < 3; i++)
        {
            Instantiate(Resources.Load("Effects/demoEffect"), transform.position, transform.rotation);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Holds a value together with its bounds; the base Name is empty.
    /// </summary>
    public class EditableParameter<T>
    {
        public virtual string Name => string.Empty;
        public virtual T CurrentValue { get; set; }
        public virtual T MinValue { get; set; }
        public virtual T MaxValue { get; set; }
    }

    /// <summary>
    /// Stores the element it edits and overrides only Name.
    /// </summary>
    public class VoltageEditableParameter : EditableParameter<float>
    {
        private readonly CircuitLib.Element target;

        public VoltageEditableParameter(CircuitLib.Element element)
        {
            target = element;
        }

        public override string Name => "Напряжение";
    }
}
