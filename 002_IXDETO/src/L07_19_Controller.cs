/*
 * Moves this object up its local Y axis from Min in fixed steps while a ModernTimer runs, and
 * records pairs of Value and timer time as measures. ClickOnButton is the single input: it starts
 * the motion, stops it and records a measure, or resets once the object has reached the stop
 * height. While the object moves, FixedUpdate also calls ClickOnButton automatically at evenly
 * spaced heights. Once autoMeasurementStep measures exist, further clicks are ignored. onStart and
 * onMeasure notify listeners such as L07_19_Actions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class L07_19_Controller : MonoBehaviour
{
	[Serializable]
	public class Measure
	{
		public float distant;

		public float time;
	}

	public float Min = 0.6999351f;

	public float Max = 2.400145f;

	public float speed = 0.5f;

	public float Value;

	[SerializeField]
	private List<L07_19_Controller.Measure> measures;

	public ModernTimer timer;

	public int autoMeasurementStep = 3;

	public Action onMeasure = delegate
	{
	};

	public Action onStart = delegate
	{
	};

	private bool isMoving;

	private float distance;

	private float factorForRealDistance = 0.55f;

	private bool isActive = true;

	private void Start()
	{
		this.measures = new List<L07_19_Controller.Measure>();
		this.distance = this.Max - this.Min;
	}

	private void Update()
	{
	}

	private void RecalculateValue()
	{
		float y = base.transform.localPosition.y;
		// Maps the height to a 0 to 85 scale: y = Min gives 0 and y = Max gives 85, so a height
		// halfway between them gives 42.5.
		this.Value = (y - this.Min) / this.distance * 85f;
	}

	private void FixedUpdate()
	{
		if (this.isMoving)
		{
			// Motion stops factorForRealDistance below Max. With the defaults, that stop height is
			// about 1.850, which puts Value at about 57.5 rather than 85.
			if ((double)base.transform.localPosition.y < (double)this.Max - (double)this.factorForRealDistance)
			{
				this.MoveUp();
			}
			else
			{
				this.timer.Pause();
				this.isMoving = false;
			}
			this.RecalculateValue();
			this.CheckAutoMeasurement();
		}
	}

	private void MoveUp()
	{
		base.transform.localPosition += new Vector3(0f, this.speed, 0f);
	}

	public void StartMoveUp()
	{
		this.isMoving = true;
	}

	public void ClickOnButton()
	{
		if (!this.isActive)
		{
			return;
		}
		if (this.isMoving)
		{
			this.isMoving = false;
			this.timer.Pause();
			// A click while moving ends the run and stores the current Value with the timer
			// reading.
			this.SaveMeasure();
		}
		else if ((double)base.transform.localPosition.y < (double)this.Max - (double)this.factorForRealDistance)
		{
			this.StartMoveUp();
			this.timer.Play();
			this.onStart();
		}
		else
		{
			// Reached only when the object is not moving and is already at or above the stop
			// height.
			this.Reset();
		}
	}

	private void SaveMeasure()
	{
		L07_19_Controller.Measure item = new L07_19_Controller.Measure
		{
			distant = this.Value,
			time = this.timer.CurrentTime
		};
		this.measures.Add(item);
		this.onMeasure();
		// Once the count reaches autoMeasurementStep, isActive blocks ClickOnButton, including the
		// automatic calls from CheckAutoMeasurement.
		if (this.measures.Count >= this.autoMeasurementStep)
		{
			this.isActive = false;
		}
	}

	private void Reset()
	{
		base.transform.localPosition = new Vector3(base.transform.localPosition.x, this.Min, base.transform.localPosition.z);
		this.Value = 0f;
		this.isActive = true;
		this.timer.Reset();
		this.measures = new List<L07_19_Controller.Measure>();
	}

	private void CheckAutoMeasurement()
	{
		if (this.autoMeasurementStep < 1)
		{
			return;
		}
		int count = this.measures.Count;
		// The threshold rises after each stored measure. With the defaults, the spacing is 1.70021
		// / 3 * 0.55 * 1.2 ≈ 0.374, so the thresholds are about 1.074, 1.448 and 1.822 for counts
		// 0, 1 and 2, all below the stop height. Each automatic click stops the motion and stores
		// a measure, and the next click starts the motion again.
		float num = this.distance / (float)this.autoMeasurementStep * this.factorForRealDistance * 1.2f;
		float num2 = this.Min + num * (float)(count + 1);
		if ((double)base.transform.localPosition.y < (double)num2)
		{
			return;
		}
		this.ClickOnButton();
	}

	public bool GetMeasure(int index, out L07_19_Controller.Measure measure)
	{
		// Negative or too-large indexes return false and leave measure null.
		measure = null;
		if (index < 0)
		{
			return false;
		}
		if (this.measures.Count <= index)
		{
			return false;
		}
		measure = this.measures[index];
		return true;
	}
}
