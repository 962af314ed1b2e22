/*
 * Stands this object upright while TargetSocle.target is within 10 units and hits stay at five or
 * fewer, otherwise tips it to -90 degrees on X.
 */
using UnityEngine;

public class TargetMSP : MonoBehaviour
{
	 public int hit;
	void Update()
	{
		float dist = Vector3.Distance(transform.position, TargetSocle.target.transform.position);
		if (dist < 10 && hit <= 5)
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(0, 0, 0), 0.3f);
		}
		else if (dist >= 10)
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(-90, 0, 0), 0.5f);
			// Leaving range resets the count, so it stands again.
			hit = 0;
		}
		else if (hit > 5 && dist < 10)
		{
			transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(-90, 0, 0), 0.5f);
		}

	}
	public void Hit(int PowerofWeapon)
	{
		hit++;
	}
}
