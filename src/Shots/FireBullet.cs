using UnityEngine;

/// <summary>
/// A shot. ANGLE flies straight at angle degrees off the owner's facing, HOMING aims once at the
/// player when fired, HOMING_Z sets off as ANGLE does and keeps turning toward the player. What it
/// hits is read from the tag of its prefab.
/// </summary>
public class FireBullet : MonoBehaviour
{
	[System.NonSerialized]
	public Transform owner;
	public FIREBULLET fireType = FIREBULLET.ANGLE;
	public float speed = 10;
	public float angle = 0;
	public float lifeTime = 1;
	// degrees a second that HOMING_Z turns
	const float TurnSpeed = 180;

	float flyAngle;

	// owner is set right after Instantiate, so it is read here and not in Awake
	void Start ()
	{
		flyAngle = Mathf.Sign (owner.localScale.x) > 0 ? angle : 180 - angle;
		if (fireType == FIREBULLET.HOMING)
			flyAngle = AngleToPlayer ();
	}

	void FixedUpdate ()
	{
		if (fireType == FIREBULLET.HOMING_Z)
			flyAngle = Mathf.MoveTowardsAngle (flyAngle, AngleToPlayer (), TurnSpeed * Time.fixedDeltaTime);
		float rad = flyAngle * Mathf.Deg2Rad;
		transform.position += new Vector3 (Mathf.Cos (rad), Mathf.Sin (rad), 0) * speed * Time.fixedDeltaTime;
		lifeTime -= Time.fixedDeltaTime;
		if (lifeTime <= 0)
			Destroy (gameObject);
	}

	float AngleToPlayer ()
	{
		Vector3 d = PlayerController.GetTransform ().position - transform.position;
		return Mathf.Atan2 (d.y, d.x) * Mathf.Rad2Deg;
	}
}
