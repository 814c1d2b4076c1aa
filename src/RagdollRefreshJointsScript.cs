/*
 * Once, at Awake, walks the whole transform hierarchy and rewrites each HingeJoint2D's angle
 * limits to take the body's local rotation and a mirrored root into account. EnablePhysic turns
 * the Animator off and makes every Rigidbody2D below Dynamic; DisablePhysic makes them Kinematic
 * but leaves the Animator off.
 */
using UnityEngine;

public class RagdollRefreshJointsScript : MonoBehaviour
{
	Animator animator;

	private void Awake()
	{
		RecurseFixJointsLimit(transform);
		animator = GetComponent<Animator>();
	}


	private void RecurseFixJointsLimit(Transform obj)
	{

		HingeJoint2D j = obj.GetComponent<HingeJoint2D>();
		if (j)
		{
			JointAngleLimits2D limits = j.limits;

			// The local z angle lies in 0..360, so it is added and the result wrapped; for example
			// limits -30..60 with z 350 give 320 and 410, wrapped to -40 and 50.
			float zRot = obj.transform.localEulerAngles.z;
			limits.min = FixedAngle(limits.min + zRot);
			limits.max = FixedAngle(limits.max + zRot);

			// Mirroring negates both ends, which reverses their order: -40..50 becomes 40..-50,
			// and the swap below restores it to -50..40.
			if (this.transform.localScale.x < 0f)
			{
				limits.min = FixedAngle(-limits.min);
				limits.max = FixedAngle(-limits.max);
			}

			if (limits.min > limits.max)
			{
				float t = limits.min;
				limits.min = limits.max;
				limits.max = t;
			}

			j.limits = limits;
		}

		foreach (Transform child in obj)
			RecurseFixJointsLimit(child);

	}

	/// <summary>
	/// Wraps into -180..180 by whole turns, so 350 becomes -10; exactly 180 or -180 is left
	/// unchanged.
	/// </summary>
	private float FixedAngle(float value)
	{
		while (value > 180f) value -= 360f;
		while (value < -180f) value += 360f;
		return value;
	}


	#region physics
	public void EnablePhysic()
	{
		animator.enabled = false;
		RecursePhysicsOffOn(transform, true);
	}

	public void DisablePhysic()
	{
		RecursePhysicsOffOn(transform, false);
	}

	private void RecursePhysicsOffOn(Transform obj, bool value)
	{
		Rigidbody2D rb = obj.GetComponent<Rigidbody2D>();
		if (rb)
		{
			if (value)
				rb.bodyType = RigidbodyType2D.Dynamic;
			else
				rb.bodyType = RigidbodyType2D.Kinematic;
			
		}

		foreach (Transform child in obj) 
			RecursePhysicsOffOn(child, value);
	}
	#endregion
}
