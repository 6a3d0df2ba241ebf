/*
 * Lets a single finger drag 3D objects that carry an ElementBehaviour registered through
 * Subscribe, and reports the gesture to that behaviour as emulated mouse down, drag and up calls.
 * Each frame Update reads the first touch: on Began it raycasts from the main camera and records
 * the hit object, its depth and grab offset; on Moved it repositions the object; on Ended or
 * Canceled it releases it.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace CircuitLIbrary
{
	/// <summary>
	/// Playground touch handler.
	/// </summary>
	public class PlaygroundTouchHandler : MonoBehaviour
	{
		bool dragging;
		/// <summary>
		/// Depth from the main camera to the grabbed object along z, used for ScreenToWorldPoint;
		/// an object at z 5 with the camera at z -10 gives 15.
		/// </summary>
		float dist;
		Vector3 offset;
		Transform toDrag;
		/// <summary>
		/// Only elements in this list can be grabbed; Subscribe and UnSubscribe keep it free of
		/// duplicates.
		/// </summary>
		List<global::ElementBehaviour> elements = new List<global::ElementBehaviour>();
		global::ElementBehaviour currentDragElementBehaviour;

		public void Subscribe(global::ElementBehaviour behaviour)
		{
			if (!elements.Contains(behaviour))
			{
				elements.Add(behaviour);
			}
		}
		
		public void UnSubscribe(global::ElementBehaviour behaviour)
		{
			if (elements.Contains(behaviour))
			{
				elements.Remove(behaviour);
			}
		}
		// Use this for initialization
		void Start()
		{
	
		}
	
		// Update is called once per frame
		void Update()
		{
			// Any touch count other than one clears the drag state and skips the rest of the
			// frame.
			if (Input.touchCount != 1)  {
				dragging = false;
				return;
			}
			
			Vector3 v3;
			Touch touch = Input.touches[0];
			var pointerPosition = touch.position;
			
			if (touch.phase == TouchPhase.Began) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(pointerPosition);
				if (Physics.Raycast(ray, out hit)) {
					global::ElementBehaviour behaviour = hit.transform.gameObject.GetComponent<global::ElementBehaviour>();
					// A hit on an object without an ElementBehaviour, or on one not subscribed,
					// starts no drag.
					if (behaviour != null && elements.Contains(behaviour))
					{
						currentDragElementBehaviour = behaviour;
						currentDragElementBehaviour.EmulateMouseDown();
						toDrag = hit.transform;
						dist = hit.transform.position.z - Camera.main.transform.position.z;
						v3 = new Vector3(pointerPosition.x, pointerPosition.y, dist);
						v3 = Camera.main.ScreenToWorldPoint(v3);
						// Keeps the point where the object was grabbed under the finger instead of
						// snapping the object's origin to it.
						offset = toDrag.position - v3;
						dragging = true;
					}
				}
			}
			
			if (dragging && touch.phase == TouchPhase.Moved) {
				v3 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist);
				v3 = Camera.main.ScreenToWorldPoint(v3);
				toDrag.position = v3 + offset;
				currentDragElementBehaviour.EmulateMouseDrag();
			}
			if (dragging) {
				
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					currentDragElementBehaviour.EmulateMouseUp();
					dragging	= false;
				}
			}
		}
	}
}
