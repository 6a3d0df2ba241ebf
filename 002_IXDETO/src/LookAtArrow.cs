using UnityEngine;

public class LookAtArrow : MonoBehaviour
{
    public GameObject ViewDot;
    public GameObject CentrDot;
    public GameObject EndArrow;
    public Vector3 AditionalRotation;

    public LookAtArrow() { }

	void Start()
	{
	}
	void Update()
	{
	    // Position is set before LookAt, so the aim is taken from the new centre.
	    transform.position = CentrDot.transform.position; //новоая позиция стрелкт
        transform.LookAt(ViewDot.transform, UnityEngine.Vector3.up);
        // Multiplying on the right applies the extra rotation in the arrow's own axes.
        transform.rotation *= Quaternion.Euler(AditionalRotation);// доп вращение для стрелки
	    EndArrow.transform.position = ViewDot.transform.position;// пкладывает конец стрелки в точку обзера
	}
}
