/*
 * Holds inspector-editable rotation regions, each with a rotation value, top-left and bottom-right
 * integer corners and a debug colour, on a board of PlaygroundSize cells. In the editor each
 * region draws a flat gizmo cube in its colour.
 */
using UnityEngine;

namespace IXDETO
{
	/// <summary>
	/// Playground rotation configurator.
	/// </summary>
	public class PlaygroundRotationConfigurator : MonoBehaviour
	{
		[System.Serializable]
		public class RotationInfo
		{
			public float Rotation;
			
			public int TopLeftX;
			public int TopLeftY;
			
			public int BottomRightX;
			public int BottomRightY;
			
			public Color DebugColor = Color.red;
		}
	
		public RotationInfo[] Rotations;
		
		public int PlaygroundSize = 16;
		public float Scale = 1;
	
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
		
		[ExecuteInEditMode]
		void OnDrawGizmos()
		{
			foreach(RotationInfo ri in Rotations)
			{
				Gizmos.color = ri.DebugColor;
				// The cube is one unit square and 0.01 thick, multiplied by Scale.
				Gizmos.DrawCube(transform.position, new Vector3(1, 0.01f, 1) * Scale);
			}
		}
	}
}
