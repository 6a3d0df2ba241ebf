/*
 * Shows a zoom camera's render texture on a draggable UI texture: the ZoomCamera property or Start
 * binds the texture into the material, and the public methods rescale or anchor the zone or move
 * its camera. NGUI drag and scroll messages move the zone and change the camera's field of view.
 */
using UnityEngine;

namespace IXDETO {
    public class ZoomZone : MonoBehaviour, GUIManager.IGUIComponent {
        public ZoomCamera ZoomCamera {
            get { return ZoomCam; }
            // value must be non-null, since its RenderTexture and Camera component are read right
            // away; the texture goes onto whatever material ZoomZoneTexture has at that moment.
            set {
                ZoomCam = value;
                ZoomZoneTexture.material.SetTexture("_MainTex", ZoomCam.RenderTexture);
                //обновляем рэндер
                ZoomCam.GetComponent<Camera>().enabled = false;
                ZoomCam.GetComponent<Camera>().enabled = true;
                
            }
        }

        public bool Visible {
            get { return this.gameObject.active; }
            set { this.gameObject.SetActive(value); }
        }

        public Vector2 Position {
            set {
                this.gameObject.transform.localPosition = value;
            }
        }

        public Vector2 Scale {
            set {
                // The implicit Vector2-to-Vector3 conversion sets z to 0, here and in Position.
                this.gameObject.transform.localScale = value;
            }
        }

        /// <summary>
        /// The factors are not inverses: a scale of 1 becomes 1.1 after UpScale and 0.99 after a
        /// following DownScale. A hidden zone is left unchanged.
        /// </summary>
        public void UpScale()
        {
            if (this.Visible)
            {
                this.gameObject.transform.localScale *= 1.1f;
            }
        }

        public void DownScale()
        {
            if (this.Visible)
            {
                this.gameObject.transform.localScale *= 0.9f;
            }
        }

        /// <summary>
        /// Each Move method does nothing while the zone is hidden or has no camera; otherwise it
        /// hands the step to the camera.
        /// </summary>
        public void MoveUp()
        {
            if (!this.Visible || ZoomCam == null)
            {
                return;
            }

            ZoomCam.MoveUp();
        }

        public void MoveDown()
        {
            if (!this.Visible || ZoomCam == null)
            {
                return;
            }

            ZoomCam.MoveDown();
        }

        public void MoveLeft()
        {
            if (!this.Visible || ZoomCam == null)
            {
                return;
            }

            ZoomCam.MoveLeft();
        }

        public void MoveRight()
        {
            if (!this.Visible || ZoomCam == null)
            {
                return;
            }

            ZoomCam.MoveRight();
        }

        /// <summary>
        /// Only drops the reference and hides the zone; the material keeps the last camera texture.
        /// </summary>
        public void ResetCamera() {
            ZoomCam = null;
            this.Visible = false;
        }

        public void SetAnchor(UIAnchor.Side anchorSide, Vector2 offset) {
            Anchor.enabled = true;
            Anchor.side = anchorSide;
            Anchor.pixelOffset = offset;
        }

        public void ResetAnchor() {
            Anchor.enabled = false;
        }

        /// <summary>
        /// Returns the zone to unanchored, hidden and without a camera.
        /// </summary>
        public void Default() {
            ResetAnchor();
            ResetCamera();
        }

        void Start() {
            // If the shader is not found, the material is left as it was and no alpha clip texture
            // is set.
            var shader = Shader.Find("Custom/ZoomZoneShader");
            if (shader)
            {
                ZoomZoneTexture.material = new Material(shader);
                ZoomZoneTexture.material.SetTexture("_AlphaClip", Resources.Load<Texture>("alphaClip"));
                // Start replaces the material, so a camera assigned earlier must be bound again
                // here, or the new material would have no main texture.
                if (ZoomCam != null)
                {
                    ZoomZoneTexture.material.SetTexture("_MainTex", ZoomCam.RenderTexture);
                }
            }
        }

        /// <summary>
        /// NGUI drag message: the delta is added to the x and y of the local position, and z is
        /// kept.
        /// </summary>
        void OnDrag(Vector2 delta) {
            this.gameObject.transform.localPosition += new Vector3(delta.x, delta.y, 0);
        }

        void OnScroll(float delta)
        {
            if (ZoomCam != null)
            {
                ZoomCam.Scroll(delta);
            }
        }

        public UIAnchor Anchor;
        /// <summary>
        /// Assigning this field directly skips the texture binding in the ZoomCamera property.
        /// </summary>
        public ZoomCamera ZoomCam;
        public UITexture ZoomZoneTexture;
    }
}
