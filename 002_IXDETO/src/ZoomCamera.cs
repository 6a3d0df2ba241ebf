/*
 * Off-screen zoom camera: Awake creates a render texture and gives it to bindedCamera, scroll
 * changes the field of view within bounds, and the Move methods shift the local position by
 * MOVE_STEP. The rotable subclass turns around a bound object instead.
 */
using UnityEngine;

public class RotableZoomCamera : ZoomCamera {

    public bool rotable;
    public GameObject bindedObject;

    public override void MoveLeft() {
        // Falls back to the base move when there is no bound object or rotation is off; otherwise
        // it turns 5 degrees about the object's position on a fixed axis.
        if (bindedObject == null || !rotable) {
            base.MoveLeft();
        } else {
            this.transform.RotateAround(bindedObject.transform.position, Vector3.left, 5);
        }
    }

    public override void MoveRight() {
        if (bindedObject == null || !rotable) {
            base.MoveRight();
        } else {
            this.transform.RotateAround(bindedObject.transform.position, Vector3.right, 5);
        }
    }

    public override void MoveDown() {
        if (bindedObject == null || !rotable) {
            base.MoveDown();
        } else {
            this.transform.RotateAround(bindedObject.transform.position, Vector3.down, 5);
        }
    }

    public override void MoveUp() {
        if (bindedObject == null || !rotable) {
            base.MoveUp();
        } else {
            this.transform.RotateAround(bindedObject.transform.position, Vector3.up, 5);
        }
    }
}


public class ZoomCamera : MonoBehaviour {
    public RenderTexture RenderTexture { get { return renderTexture; } }

    public Camera bindedCamera;

    public float MIN_FIELD_VIEW = 5f;
    public float MAX_FIELD_VIEW = 150f;
    public float MOVE_STEP = 0.5f;

    private RenderTexture renderTexture;

    private void Awake()
    {
        InitRenderTexture();
    }

    /// <summary>
    /// Start and Update are private, so subclasses hook in through CustomStart and CustomUpdate.
    /// </summary>
    public virtual void CustomStart()
    {

    }

    private void Start()
    {
        CustomStart();
    }

    private void InitRenderTexture()
    {
        // The texture is 1024 by 1024 pixels with a 24-bit depth buffer; bindedCamera must already
        // be set when Awake runs, or it is never given the texture.
        renderTexture = new RenderTexture(1024, 1024, 24);
      
        if (bindedCamera != null)
        {
            bindedCamera.targetTexture = renderTexture;
        }
    }

    public virtual void CustomUpdate()
    {
 
    }

    private void Update()
    {
        CustomUpdate();
    }

    public virtual void Scroll(float delta)
    {
        if (bindedCamera == null)
        {
            return;
        }

        // Each scroll unit changes the field of view by 10 degrees, and a step that would leave
        // MIN_FIELD_VIEW..MAX_FIELD_VIEW is dropped, not clamped: at 60 a delta of 0.1 gives 61,
        // but at 149 a delta of 0.2 would give 151, so the view stays at 149.
        float fv = delta * 10f;
        var newFv = bindedCamera.fieldOfView + fv;
        if (newFv >= MIN_FIELD_VIEW && newFv <= MAX_FIELD_VIEW)
        {
            bindedCamera.fieldOfView = newFv;
        }
    }

    /// <summary>
    /// Each Move subtracts its direction vector times MOVE_STEP; with the default 0.5, MoveUp
    /// changes local y by -0.5 and MoveDown by +0.5.
    /// </summary>
    public virtual void MoveUp()
    {
        this.transform.localPosition -= Vector3.up * MOVE_STEP;
    }

    public virtual void MoveDown()
    {
        this.transform.localPosition -= Vector3.down * MOVE_STEP;
    }

    public virtual void MoveLeft()
    {
        this.transform.localPosition -= Vector3.left * MOVE_STEP;
    }

    public virtual void MoveRight()
    {
        this.transform.localPosition -= Vector3.right * MOVE_STEP;
    }

}
