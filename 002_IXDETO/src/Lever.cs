using UnityEngine;

/// <summary>
/// Базовый рычаг, содержит главные данные о возможностях рычага
/// </summary>
public class Lever : MonoBehaviour
{
	public GameObject dumbbels;

	/// <summary>
	/// Inspector angle applied in the editor by CheckArmRotateAngle; it must stay within the MIN
	/// and MAX limits to take effect.
	/// </summary>
	[Range(-40f, 40f)]
	public float ArmRotateAngle;

	protected float oldArmRotateAngle;

	public float MIN_ARM_ROTATE_ANGLE = -40f;
	public float MAX_ARM_ROTATE_ANGLE = 40f;

	public float FORCE_OF_ONE_WEIGHT = 1f;
	public float LENGH_OF_ONE_SEGMENT = 0.02f;


	/// <summary>
	/// Проверка сущестования рычага
	/// </summary>
	/// <returns></returns>
	public virtual bool CurrentArmExist()
	{
		// The base lever has no arm selection, so it always reports an arm as present.
		return true;
	}
	/// <summary>
	/// Точка крепления для гири
	/// </summary>
	/// <returns>Точка, куда надо перенести гирю</returns>
	public virtual Transform NearestOrienteer()
	{
		return transform;
	}


	public virtual void AddWeight(LeverWeight weight)
	{
	}
}
