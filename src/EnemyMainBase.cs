/*
 * Each physics step, turns the enemy toward the player and, within atkMargin, advances a timer
 * that calls the controller's ActionFire.
 */
using UnityEngine;

public class EnemyMainBase : MonoBehaviour
{	
	protected EnemyController enemyCtrl;
    protected PlayerController playerCtrl;
    protected GameObject player;

	protected float lapseTime;
	protected float preTime;

	public float fireInterval = 1.0f;

	public float atkMargin = 3.84f;


    // Use this for initialization
    public virtual void Awake ()
	{
		enemyCtrl = GetComponent<EnemyController> ();

        player = PlayerController.GetGameObject();
        playerCtrl = player.GetComponent<PlayerController>();
    }
	
	public virtual void FixedUpdate ()
	{
        LookAtPlayer();
        if (Vector3.Distance(playerCtrl.transform.position, transform.position)
            < atkMargin)
        {
            attackIntervalController();
        }


    }

    protected void LookAtPlayer()
    {
        Vector3 playerPos = playerCtrl.transform.position;
        if (playerPos.x < transform.position.x)
        {
            transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        else
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    protected void attackIntervalController()
	{
		// The timer advances only in range and keeps its count outside it. With fireInterval 1 and
		// a 0.25 s step, the first shot comes on the sixth in-range step and then every fifth,
		// since 1.0 is not greater than 1.
		if (lapseTime > fireInterval) {
			enemyCtrl.ActionFire();
			lapseTime = 0f;
		}
		lapseTime += Time.fixedDeltaTime;
    }
}
