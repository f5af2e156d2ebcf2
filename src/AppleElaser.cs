/*
 * Heal pickup: PlayerBodyCollider reads its healPoint, then calls Elase to destroy it.
 */
using UnityEngine;

public class AppleElaser : MonoBehaviour {

	public float healPoint = 3;

	public void Elase(){
		Destroy (gameObject);
	}
	public float getHealPoint(){
		return this.healPoint;
	}
}
