using UnityEngine;

namespace IXDETO.Changers
{
	public class FloatChanger : MonoBehaviour
	{
		public string ParamName;
		public float Value;
		private Renderer render;

		// Use this for initialization
		void Start ()
		{
			render = GetComponent<Renderer>();
		}

		// Update is called once per frame
		void Update ()
		{
			ApplyValue();
		}

		private void ApplyValue()
		{
			// Written every frame, so live edits to Value take effect. ParamName must name a float
			// property of the shader.
			render.material.SetFloat(ParamName, Value);
		}
	}
}
