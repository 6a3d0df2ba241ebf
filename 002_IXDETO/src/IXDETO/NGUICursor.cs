/*
 * Shows the cursor texture only while a Stereo3D instance exists with stereo mode not Off, and in
 * LateUpdate moves its anchor so the texture follows the mouse.
 */
namespace IXDETO
{
	using UnityEngine;
	
	public class NGUICursor : MonoBehaviour
	{
		bool isCursorEnabled;
		UIAnchor anchor;

		// Use this for initialization
		void Start ()
		{
			GetComponentInParent<UIPanel>().depth = 300;
			anchor = GetComponent<UIAnchor>();
			gameObject.GetComponent<UITexture>().enabled = isCursorEnabled;
		}

		// Update is called once per frame
		void LateUpdate ()
		{
			CheckCursor();
		}

		void CheckCursor()
		{
			bool enableCursor = Stereo3D.Instance != null && (Stereo3D.Instance.stereoMode != Stereo3D.StereoMode.Off);
			
			if(isCursorEnabled != enableCursor)
			{
				isCursorEnabled = enableCursor;
				gameObject.GetComponent<UITexture>().enabled = isCursorEnabled;
			}
			
			if(isCursorEnabled)
			{
				// Offset is measured from screen centre: on 1920x1080 with the mouse at (1000,
				// 600) it is (40, 60).
				Vector3 newOffset = Input.mousePosition - new Vector3(Screen.width/2f ,Screen.height/2f);
				anchor.pixelOffset = newOffset;
			}
		}
	}
}
