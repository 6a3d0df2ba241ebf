/*
 * Links two draggable LineageArrow markers to a first-class lever's shoulder lengths. Start copies
 * both lengths into the arrows, repositions the arrows and labels whenever the lever raises
 * ChangeShoulderLenght, and makes releasing an arrow select that arm on the lever. onArrowMoved is
 * attached to both arrows on the first Update instead of in Start.
 */
using UnityEngine;
using System;

public class LeverLineage : MonoBehaviour
{
	public FirstClassLever lever;

	public LineageArrow leftArrow;
	public LineageArrow rightArrow;
	public GameObject centerArrow;

	private int leftPOsCount;
	private Vector3 step;

	public TextMesh textLeft;
	public TextMesh textRight;
	public Action onArrowMoved = delegate() {
	};

	private bool isInit;

	void Start()
	{
		leftArrow.ArrowValue = lever.LeftShoulderLenght;
		rightArrow.ArrowValue = lever.RightShoulderLenght;
		lever.ChangeShoulderLenght += new Action (() => ChangeShoulderLenght ());
		leftArrow.onMouseUp += new Action (() => {
			lever.SetLeftArmAsCurrent();
		});
		rightArrow.onMouseUp += new Action (() => {
			lever.SetRightArmAsCurrent();
		});
	}

	void Update()
	{
		if (!isInit) {
			Init ();
		}
	}

	private void Init()
	{
		// Adding a delegate copies its current invocation list, so handlers added to onArrowMoved
		// after this point do not reach the arrows.
		leftArrow.onMouseUp += onArrowMoved;
		rightArrow.onMouseUp += onArrowMoved;
		isInit = true;
	}

	private void ChangeShoulderLenght()
	{
		if (lever.leftShoulderLenght != 0) {
			// Each unit of shoulder length is 0.073 in local x from the centre arrow, negative on
			// the left and positive on the right. For example, a length of 3 puts the right arrow
			// 0.219 to the right.
			step = new Vector3 (-0.073f * lever.leftShoulderLenght, 0f, 0f);
			leftArrow.transform.localPosition = centerArrow.transform.localPosition + step;
		} else {
			leftArrow.transform.localPosition = centerArrow.transform.localPosition;
		}
		if (lever.rightShoulderLenght != 0) {
			step = new Vector3 (0.073f * lever.rightShoulderLenght, 0f, 0f);
			rightArrow.transform.localPosition = centerArrow.transform.localPosition + step;
		} else {
			rightArrow.transform.localPosition = centerArrow.transform.localPosition;
		}
		textLeft.text = lever.leftShoulderLenght.ToString ();
		textRight.text = lever.rightShoulderLenght.ToString ();

		// The arrow values are resynced from the lever after every change, overwriting what the
		// arrows computed on release.
		leftArrow.ArrowValue = lever.LeftShoulderLenght;
		rightArrow.ArrowValue = lever.RightShoulderLenght;
	}

}
