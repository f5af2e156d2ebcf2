using UnityEngine;

/// <summary>
/// Shared by the player and the enemies: HP, facing, standing on the ground, and firing the
/// prefabs of fireObjectList from the Muzzle child.
/// </summary>
public class BaseCharactorController : MonoBehaviour
{
	public GameObject[] fireObjectList;
	[System.NonSerialized]
	public bool activeSts;

	protected float hp;
	protected float hpMax;
	protected float speed;
	protected float speedVx;
	protected float dir;
	protected float basScaleX;
	protected float gravityScale;
	protected float jumpStartTime;
	protected bool grounded;
	protected bool groundedPrev;
	protected bool jumped;
	protected Animator animator;

	protected virtual void Awake ()
	{
		animator = GetComponent<Animator> ();
		gravityScale = GetComponent<Rigidbody2D> ().gravityScale;
		dir = Mathf.Sign (transform.localScale.x);
		basScaleX = Mathf.Abs (transform.localScale.x);
		activeSts = true;
	}

	protected virtual void Update ()
	{
	}

	void FixedUpdate ()
	{
		Rigidbody2D body = GetComponent<Rigidbody2D> ();
		groundedPrev = grounded;
		grounded = body.IsTouchingLayers ();
		FixedUpdateCharacter ();
		// x follows speedVx; y keeps what gravity and a jump made of it
		body.velocity = new Vector2 (speedVx, body.velocity.y);
	}

	protected virtual void FixedUpdateCharacter ()
	{
	}

	public virtual void ActionMove (float n)
	{
	}

	/// <summary>
	/// True when hp is 0 or less.
	/// </summary>
	public bool SetHP (float hp, float hpMax)
	{
		this.hp = hp;
		this.hpMax = hpMax;
		return hp <= 0;
	}

	public void ActionFire ()
	{
		Transform muzzleTransform = this.transform.Find ("Muzzle");
		foreach (GameObject fireObject in fireObjectList) {
			GameObject bullet = Instantiate (fireObject, muzzleTransform.position, Quaternion.identity) as GameObject;
			bullet.GetComponent<FireBullet> ().owner = this.transform;
		}
	}
}
