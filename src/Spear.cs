/*
 * A launched spear: AddForce pushes it along its facing, FixedUpdate turns it to follow its
 * velocity, and while the line renderer is shown Update draws a predicted path from the same
 * force. On its first non-heart trigger it sticks: it parents to the hit object, informs a ragdoll
 * or moving platform, and either pins itself with a stiff hinge joint or bounces back.
 * isConnected, also set by Drop, stops the steering and any second hit. Spears not held by a
 * ragdoll or platform disable their collider after 3 s and are destroyed 4 s after that.
 */
using UnityEngine;
using StickmanIndie;

public class Spear : MonoBehaviour 
{
	Rigidbody2D rigBody;
	Collider2D col;
	HingeJoint2D joint;
	SpriteRenderer sr;
	LineRenderer lr;
	bool isConnected;
	bool isConnectedToRagdoll;

	public TrailRenderer trail;

	CustomAudioSource customAudioSource;

	public AudioClip audioClipShootSpear;
	public AudioClip audioClipKnock;

	/// <summary>
	/// The one launch force, shared by AddForce and the trajectory preview so that the drawn path
	/// matches the real shot.
	/// </summary>
	private float strength = 1200f;

	private void Awake()
	{
		lr = GetComponent<LineRenderer>();
		lr.enabled = false;

		rigBody = GetComponent<Rigidbody2D> ();
		col = GetComponent<Collider2D> ();
		sr = GetComponent<SpriteRenderer> ();

		customAudioSource = GetComponent<CustomAudioSource>();

		Refresh ();
		trail.gameObject.SetActive(false);
	}

	public void DisabledPhysic()
	{
		col.enabled = false;
		rigBody.bodyType = RigidbodyType2D.Static;
	}

	public void EnabledPhysic()
	{
		col.enabled = true;
		rigBody.bodyType = RigidbodyType2D.Dynamic;
	}

	public void Refresh()
	{
	}

	/// <summary>
	/// Disabling the component stops Update and FixedUpdate, so a dropped spear neither steers nor
	/// draws a path.
	/// </summary>
	public void Drop(Vector2 force, Vector2 pointContact)
	{
		isConnected = true;
		enabled = false;
		transform.parent = null;
		col.enabled = true;
		col.isTrigger = false;

		rigBody.bodyType = RigidbodyType2D.Dynamic;
		rigBody.AddForceAtPosition(force, pointContact);
		gameObject.layer = LayerMask.NameToLayer ("CollisionOnlyGround");

		Invoke ("DisabledCollider", 3f);
	}

	public void AddForce()
	{
		// Facing 0° gives a force of (1200, 0) and 90° gives (0, 1200).
		float rad = transform.eulerAngles.z * Mathf.Deg2Rad;
		Vector2 f = new Vector2(Mathf.Cos(rad) * strength, Mathf.Sin(rad) * strength);
		rigBody.AddForce(f);
		sr.sortingLayerName = "Spears";

		trail.gameObject.SetActive(true);
		trail.Clear();
		PlaySoundShootSpear();
	}

	private void FixedUpdate()
	{
		if (isConnected) return;

		// Atan2(0, 0) yields 0, so a resting spear would snap to 0°; this check keeps its last
		// angle.
		if (rigBody.velocity != Vector2.zero)
		{
			Vector2 f = GetComponent<Rigidbody2D>().velocity;
			// A velocity of (1, 1) gives 45°.
			float rad = Mathf.Atan2(f.y, f.x);
			float deg = rad * Mathf.Rad2Deg;
			rigBody.rotation = deg;

		}

		
	}

	private void Update()
	{
		if (lr.enabled)
		{
			float rad = transform.eulerAngles.z * Mathf.Deg2Rad;
			Vector2 f = new Vector2(Mathf.Cos(rad) * strength, Mathf.Sin(rad) * strength);
			DrawMovementLine(f);
		}
	}

	void DrawMovementLine(Vector2 arrowForce)
	{
		int length = 10;
		float segmentDistance = 2f;
		Vector2[] movementVector = rigBody.CalculateMovement(length, segmentDistance, Vector2.zero, arrowForce, 1f);

		// Slot 0 holds the current position, so the points from CalculateMovement fill slots 1 to
		// 10.
		lr.numPositions = length + 1;
		lr.SetPosition(0, transform.position);
		for (int i = 0; i < movementVector.Length; i++)
		{
			lr.SetPosition(i + 1, movementVector[i]);
		}
	}

	private void OnTriggerEnter2D(Collider2D coll)
	{
		// Hearts are handled before the isConnected check, so a spear never sticks to a heart and
		// can still take one after it has stuck.
		if (coll.tag == "Heart")
		{
			Heart heart = coll.GetComponent<Heart>();
			if (heart)
			{
				heart.Take();

			}
			return;
		}

		if (isConnected) return;

		isConnected = true;
		bool hasFixJoint = true;

		rigBody.bodyType = RigidbodyType2D.Dynamic;
		col.isTrigger = false;

		if (coll.attachedRigidbody)
		{
			coll.attachedRigidbody.AddForce(rigBody.velocity * 50);

		}

		transform.parent = coll.gameObject.transform;
		enabled = false;
		
		PartRagdoll part = coll.gameObject.GetComponent<PartRagdoll>();
		if (part)
		{
			// SetDamage's result decides whether the spear is jointed to the part and kept by the
			// ragdoll.
			hasFixJoint = part.parentRagdoll.SetDamage(1, part.name, rigBody.velocity * 30, coll.bounds.center);

			float forceFactor = 200F;
			coll.attachedRigidbody.AddForce(rigBody.velocity * forceFactor);

			isConnectedToRagdoll = hasFixJoint;

			if (hasFixJoint)
			{
				part.parentRagdoll.AddedConnectedSpear(this);
			}

			if (hasFixJoint)
			{
				GamePlayManager.instance.AddBlood(part.name == "golova", part.parentRagdoll.IsDead(), coll.transform.position, this.transform.eulerAngles);
			}
		}
		else if (coll.gameObject.tag == "MovePlatform")
		{
			// Platforms always get a joint, but the spear only stays alive when a MovePlatform
			// component is found.
			hasFixJoint = true;
			isConnectedToRagdoll = true;
			MovePlatform movePlatform = coll.gameObject.GetComponent<MovePlatform>();
			if (movePlatform)
			{
				movePlatform.AddedConnectedSpear(this);
			}
			else
			{
				isConnectedToRagdoll = false;
			}

			PlaySoundKnock();

		}
		else if (coll.gameObject.tag == "Shield")
		{
			hasFixJoint = false;
			PlaySoundKnock();
		}
		else
		{
			PlaySoundKnock();
		}

		if (hasFixJoint)
		{
			// Limits of ±1° keep the spear almost rigid on the hit body.
			joint = gameObject.AddComponent<HingeJoint2D>();
			joint.connectedBody = coll.attachedRigidbody;
			joint.useLimits = true;
			joint.anchor = Vector2.right;
			JointAngleLimits2D limits = new JointAngleLimits2D();
			limits.min = -1;
			limits.max = 1;
			joint.limits = limits;
			joint.autoConfigureConnectedAnchor = false;
		}
		else
		{
			// Example: velocity (20, 0) becomes an impulse of (-3, 0) at the collider centre after
			// the velocity is zeroed.
			Vector2 forceBack = -rigBody.velocity * 0.15f;
			rigBody.velocity = Vector2.zero;
			rigBody.AddForceAtPosition(forceBack, coll.bounds.center, ForceMode2D.Impulse);
		}

		gameObject.layer = LayerMask.NameToLayer ("CollisionOnlyGround");

		if (!isConnectedToRagdoll)
			Invoke ("DisabledCollider", 3f);

		trail.gameObject.SetActive(false);
	}


	/// <summary>
	/// Invoke calls this by its string name, so renaming it breaks both timers.
	/// </summary>
	public void DisabledCollider()
	{
		col.enabled = false;
		if (joint) joint.enabled = false;

		Destroy (gameObject, 4f);

		// remove shadow
		RegisterShadow regShadow = GetComponent <RegisterShadow>();
		if (regShadow)
		{
			ShadowsManager.instance.RemoveShadow(regShadow);
		}
	}

	public void HideTrajectory()
	{
		lr.enabled = false;
	}

	public void ShowTrajectory()
	{
		lr.enabled = true;
	}

	private void PlaySoundShootSpear()
	{
		if (customAudioSource)
		{
			customAudioSource.SetAudioClip(audioClipShootSpear);
			customAudioSource.Play();
		}
	}

	private void PlaySoundKnock()
	{
		if (customAudioSource)
		{
			customAudioSource.SetAudioClip(audioClipKnock);
			customAudioSource.Play();
		}
	}
}
