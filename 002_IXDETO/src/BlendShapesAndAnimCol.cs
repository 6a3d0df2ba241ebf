/*
 * Runs a squeeze-and-release interaction on a skinned mesh whose first blend-shape weight follows
 * _BlendShape every frame. A mouse click, or activateStageTwo being set by PM_Script_D0721, starts
 * lowering _BlendShape at silaRazjatiya per second. The first trigger also gives the Energy on
 * "Kamen" full kinetic energy, falling, with potential rising, and starts the "strelka" animator.
 * The first child's local z follows the weight, so its collider moves as the shape relaxes. Its
 * rigidbody is released below 40 and frozen again below 1, where the shrink stops. ek and ep copy
 * Kamen's energies each frame for GUI_logic.
 */
using UnityEngine;

public class BlendShapesAndAnimCol : MonoBehaviour 
{
	public float _BlendShape;
	public float _ColliderTransY;
	/// <summary>
	/// Set by either trigger and cleared once the weight drops below 1; while true, _BlendShape
	/// keeps falling.
	/// </summary>
	bool nado = false;
	public bool gotov = true, pokFt = true, pokFupr = true;        
	Transform point, point2, kamen;
	public float silaRazjatiya;
	public Texture2D tex;
	public Rect rect;
	public Vector2 _vec1, _vec2;
	public GUISkin  skin;
	public GUISkin skin2;
	public float ek, ep;
	public GUIStyle myStyle;
	SkinnedMeshRenderer smr;
	public GameObject MarkerObject;
	public GameObject prefabKam;
	public GameObject prefabUtka;
	public bool activateStageTwo;

	void Start () 
	{
		smr = GetComponent<SkinnedMeshRenderer> ();
		// Update overwrites this weight with _BlendShape on its first frame, so the inspector
		// value of _BlendShape decides the starting shape.
		smr.SetBlendShapeWeight (0, 100);
		point = GameObject.Find ("point").transform;
		point2 = GameObject.Find ("point2").transform;
		kamen = GameObject.Find ("Kamen").transform;

	}

	void OnMouseDown()
	{
		nado = true;
		// gotov is cleared here and never set again in this class, so only the first trigger kicks
		// the energy and the arrow; later clicks only restart the shrink.
		if (gotov) {
			kamen.GetComponent<Energy> ()._EnergyKinetic = 100;
			kamen.GetComponent<Energy> ().kinetDown = true;
			kamen.GetComponent<Energy> ().potencUp = true;
			GameObject.Find ("strelka").GetComponent<Animator> ().SetBool ("pusk", true);
			gotov = false;
		} 
	}


	void Update () 
	{
        if (activateStageTwo)
        {
            nado = true;
            if (gotov)
            {
                 kamen.GetComponent<Energy>()._EnergyKinetic = 100;
                 kamen.GetComponent<Energy>().kinetDown = true;
                 kamen.GetComponent<Energy>().potencUp = true;
                 GameObject.Find("strelka").GetComponent<Animator>().SetBool("pusk", true);
                 gotov = false;
            } 
            
            // Cleared after handling so one request from the state machine triggers exactly once.
            activateStageTwo = false;
        }

		ep = kamen.GetComponent<Energy> ()._EnergyPotencial;
		ek = kamen.GetComponent<Energy> ()._EnergyKinetic;
		_vec1 = Camera.main.WorldToScreenPoint (GameObject.Find ("strelka").transform.GetChild (0).transform.position);
		_vec2 = Camera.main.WorldToScreenPoint (GameObject.Find ("strelka1").transform.GetChild (0).transform.position);

		_ColliderTransY = transform.GetChild (0).transform.position.z;
		smr.SetBlendShapeWeight (0, _BlendShape);
		// Maps weight 0..100 to z 0.3..-0.26, e.g. weight 100 gives 0.3 - 0.56 = -0.26 and weight
		// 50 gives 0.02.
		transform.GetChild (0).transform.localPosition = new Vector3 (0, 0, 0.3f - smr.GetBlendShapeWeight (0) * 0.0056f);

		if (nado) 
		{
			// Clamped to 0..100; with silaRazjatiya 50 a full shape of 100 reaches 0 in 2 seconds.
			_BlendShape = Mathf.Clamp (_BlendShape - silaRazjatiya * Time.deltaTime, 0f, 100f);
		}
			
		if (_BlendShape < 40) 
		{
			transform.GetComponentInChildren<Rigidbody> ().isKinematic = false;			
		}
		// Below 1 both checks pass in the same frame, and this later one leaves the body
		// kinematic.
		if (_BlendShape < 1) 
		{			
			transform.GetComponentInChildren<Rigidbody> ().isKinematic = true;
			nado = false;
			GameObject.Find ("strelka").GetComponent<Animator> ().SetBool ("pusk", false);
		}



	}
}
