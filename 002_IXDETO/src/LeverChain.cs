using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LeverChain : MonoBehaviour
{
	private List<LeverWeight> weights;

	// Use this for initialization
	private void Start()
	{
		Init();
	}

	// Update is called once per frame
	private void Update()
	{
	}

	/// <summary>
	/// Local X shift per shoulder step; it must match the spacing of the orienteers.
	/// </summary>
	private float offSet = 0.20f;

	public System.Action change = delegate { };

	public System.Action destroy = delegate { };

	/// <summary>
	/// Move tree to left
	/// </summary>
	public void MoveToLeft()
	{
		Vector3 startPosition = this.transform.localPosition;

		this.transform.localPosition = startPosition - new Vector3(this.offSet, 0f, 0f);
		this.change();
	}

	/// <summary>
	/// Move tree to right
	/// </summary>
	public void MoveToRight()
	{
		Vector3 startPosition = this.transform.localPosition;

		this.transform.localPosition = startPosition + new Vector3(this.offSet, 0f, 0f);
		this.change();
	}

	/// <summary>
	/// Add weight to chain
	/// </summary>
	/// <param name="weight"></param>
	public void AddWeight(LeverWeight weight)
	{
		// Init is repeated here because AddWeight can run before Start on a freshly added
		// component.
		Init();
		weights.Add(weight);
		change();
	}

	/// <summary>
	/// Get last weight in chain
	/// </summary>
	/// <returns>Last weight</returns>
	public Transform GetLinkagePoint()
	{
		Init();
		// Throws on an empty chain, which does not occur because the chain is created along with
		// its first weight.
		return this.weights.Last().linkagePoint;
	}

	private void Init()
	{
		if (weights == null)
		{
			weights = new List<LeverWeight>();
		}
	}

	/// <summary>
	/// release chain starting with weight
	/// </summary>
	/// <param name="weight"></param>
	public void ReleaseStartWith(LeverWeight weight)
	{
		int numberOfWeights = this.weights.Count;
		int index = this.weights.IndexOf(weight);
		// An unknown weight removes nothing but still raises change.
		if (index != -1)
		{
			var range = weights.GetRange(index, numberOfWeights - index);
			foreach (var weightF in range)
			{
				weightF.ReleaseFromChain();
			}
			weights.RemoveRange(index, numberOfWeights - index);
		}
		// Releasing from the first weight empties the chain, so the whole chain object is
		// destroyed and owners are told through destroy.
		if (index == 0)
		{
			GameObject.Destroy(this);
			GameObject.DestroyObject(this.gameObject);
			destroy();
		}
		change();
	}

	/// <summary>
	/// release all weights
	/// </summary>
	public void ReleaseAll()
	{
		foreach (var weight in weights)
		{
			weight.ReleaseFromChain();
		}
		// Destroy is deferred to the end of the frame, so change can still run and read this
		// chain's count, which has not been cleared.
		GameObject.Destroy(this);
		GameObject.DestroyObject(this.gameObject);
		destroy();
		change();
	}

	public int GetWeightCount()
	{
		if (weights != null)
		{
			return weights.Count;
		}
		return 0;
	}
}
