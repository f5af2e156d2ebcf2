/*
 * Routes the player's trigger contacts by tag: enemy arms and traps cost HP, apples heal and are
 * destroyed, and the goal flag clears the stage.
 */
using UnityEngine;

public class PlayerBodyCollider : MonoBehaviour
{
	PlayerController playerCtrl;
	float prevDamagedTime;
	public float damage=1;
	public float heal=1;
	public float superTime=1;
	
	 void Awake(){
		playerCtrl = GetComponentInParent<PlayerController> ();
	}
	void OnTriggerEnter2D (Collider2D other){
		if (other.tag == "EnemyArm" || other.tag == "EnemyArmBullet") {
			float fixedTime = Time.fixedTime;
			// Hits and traps share prevDamagedTime, so either starts a superTime window; with
			// superTime 1, a hit at 5.0 s blocks both until after 6.0 s.
			if (fixedTime-prevDamagedTime>superTime){
				playerCtrl.ActionDMG(damage);
				prevDamagedTime=fixedTime;
			}
		}
		else if(other.tag == "Trap"){
			float fixedTime = Time.fixedTime;
			if (fixedTime-prevDamagedTime>superTime){
				playerCtrl.ActionTrapped(damage);
				prevDamagedTime = fixedTime;                          
			}
		}
		else if (other.tag == "Apple") {
			AppleElaser appleElaser = other.gameObject.GetComponent<AppleElaser>();
			playerCtrl.ActionHeal(appleElaser.getHealPoint());
			appleElaser.Elase();
		}else if(other.tag == "GoalFlag"){
			playerCtrl.ActionClear();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
