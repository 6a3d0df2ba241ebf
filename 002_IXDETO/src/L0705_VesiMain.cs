/*
 * Poses a balance animation from two spawn points' masses: each physics step it prints both
 * totals, picks a clip time (1.65 if equal within 0.001, 0 if the left is lighter, 3.3 otherwise)
 * and eases the speed-zero 'Take 001' clip toward it.
 */
using UnityEngine;

public class L0705_VesiMain : MonoBehaviour
{
	private float newAnimTime;
	private float currentAnimTime;
	public L0705_SpaunObject spaunePointLeft;
	public L0705_SpaunObject spaunePointRight;
	public TextMesh LeftText;
	public TextMesh RightText;
	public float speed = 1.0f;

	void Start ()
	{
		GetComponent<Animation>() ["Take 001"].speed = 0;
		GetComponent<Animation>() ["Take 001"].time = 1.65f;
		GetComponent<Animation>().Play("Take 001");
		newAnimTime = 1.65f;
		currentAnimTime = newAnimTime;
	}

    void OnDisable()
    {
        spaunePointLeft.ClearList();
        spaunePointRight.ClearList();
    }

	void FixedUpdate ()
	{
		GetComponent<Animation>() ["Take 001"].speed = 0;
		GetComponent<Animation>() ["Take 001"].time = 1.65f;

		//Text Visual
		LeftText.text = "Mass:" + spaunePointLeft.GetMass();
		RightText.text = "Mass:" + spaunePointRight.GetMass();

		//Logic

		if (Mathf.Abs(spaunePointLeft.GetMass() - spaunePointRight.GetMass()) < 0.001) {
			newAnimTime = 1.65f;
		}
		else if (spaunePointLeft.GetMass() < spaunePointRight.GetMass()) {
			newAnimTime = 0;
		}
		else {
			newAnimTime = 3.3f;
		}

		// Moves speed*deltaTime of the remaining gap per step: with speed 1 and a 0.02 s step,
		// 1.65 heading to 0 becomes 1.617.
		currentAnimTime += (newAnimTime - currentAnimTime)*speed * Time.deltaTime;

		GetComponent<Animation>() ["Take 001"].speed = 0;
		GetComponent<Animation>() ["Take 001"].time = currentAnimTime;
		GetComponent<Animation>().Play("Take 001");
	}
}
