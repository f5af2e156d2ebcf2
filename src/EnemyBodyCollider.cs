/*
 * Deals one damage to the EnemyController on this or a parent object when a PlayerArm or
 * PlayerArmBullet trigger enters.
 */
using UnityEngine;

public class EnemyBodyCollider : MonoBehaviour
{
	EnemyController enemyCtrl;
	float damage=1;

	void Awake(){
		enemyCtrl = GetComponentInParent<EnemyController> ();
	}
	void OnTriggerEnter2D (Collider2D other){
		if (other.tag == "PlayerArm" || other.tag == "PlayerArmBullet") {
		
			enemyCtrl.ActionDMG(damage);
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
