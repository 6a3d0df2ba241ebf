/*
 * Reapplies TargetColor every frame to this object's renderer and, when ApplyToChildren is set, to
 * the renderers found under it at Start. It writes either the main colour or a named shader colour
 * property.
 */
using UnityEngine;

namespace IXDETO.Changers
{
	public class ColorChanger : MonoBehaviour
	{
		public Color TargetColor;
		public string TargetColorName;
		public bool ApplyToChildren;

		private Renderer renderer;
		private Renderer[] childRenderers;

		// Use this for initialization
		void Start ()
		{
			renderer = GetComponent<Renderer>();
			childRenderers = GetComponentsInChildren<Renderer>();
		}

		// Update is called once per frame
		void Update ()
		{
			if (renderer != null)
				ApplyColor(renderer);

			if (ApplyToChildren)
			{
				foreach (var r in childRenderers)
				{
					ApplyColor(r);
				}
			}
		}

		private void ApplyColor(Renderer r)
		{
			if (string.IsNullOrEmpty(TargetColorName))
			{
				r.material.color = TargetColor;
			}
			else
			{
				r.material.SetColor(TargetColorName, TargetColor);	
			}
		}
	}
}
