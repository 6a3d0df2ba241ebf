/*
 * Each frame, in the editor too, places this object at a fraction of the way along an arrow's
 * start-to-end line, plus an offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LocateNearArrow : MonoBehaviour {
    public ArrowSetPosition arrow;
    [Range(0, 1)]
    public float RateAtEndPos;
    public Vector3 additionalOffset;

    void Start () {
		
	}
	
	void Update () {
        // Linear interpolation, e.g. rate 0.25 between (0,0,0) and (4,0,0) gives (1,0,0) before
        // the offset is added.
        this.gameObject.transform.position = (1f - RateAtEndPos) * arrow.StartPos.transform.position + RateAtEndPos * arrow.EndPos.transform.position+additionalOffset;
    }


}
