/*
 * Holds an enemy's HP, set to initHPMax on Awake, and drives its damage and death animator
 * triggers; Remove credits addScore to the player and destroys the enemy.
 */
using UnityEngine;

public class EnemyController : BaseCharactorController
{
	public float initHPMax=1;
	public float initSpeed=5;
	public int addScore=1;

	public float jumpHeight=30;
	public bool attackEnebled = true;
	public float attackDamage = 1;
	public Vector3 attackNockBackVector = Vector3.zero;
	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake();
		SetHP(initHPMax,initHPMax);
	}
	
	protected override void FixedUpdateCharacter ()
	{

		// Below y 0 it dies, with Dead set again each physics step while still below.
		if (transform.position.y < 0) {
			ActionDead();
		}
	}

	public void ActionDMG(float damage)
	{
		if (SetHP(hp-damage,initHPMax)){
			ActionDead();
		}
		else{
			animator.SetTrigger("DMG");

		}

	}
	public void ActionDead()
	{
		animator.SetTrigger("Dead");
	}
	public void Remove(){
		PlayerController.GetGameObject().GetComponent<PlayerController>().Score+=addScore;
		Destroy(this.gameObject);
	}


}
