/*
 * Each frame, unless the player is inactive or the PauseButton's Pause reports paused, turns input
 * into PlayerController actions.
 */
using UnityEngine;

public class PlayerMain : MonoBehaviour
{
	PlayerController playerCtrl ;
    Pause pause;

    // Use this for initialization
    void Awake ()
	{
		playerCtrl = GetComponent<PlayerController> ();
        pause = GameObject.Find("PauseButton").GetComponent<Pause>();
    }
	void Start(){
	
	}	
	// Update is called once per frame
	void Update ()
	{
		if (!playerCtrl.activeSts)
			return;
        if (pause.paused)
            return;
        float x = Input.GetAxis("Horizontal");
		// Called even with the axis at 0, which makes ActionMove brake.
		playerCtrl.ActionMove (x);


		if (Input.GetButtonDown("Jump")) {
			playerCtrl.ActionJump();
		}
        // Fire1's attack kind depends on whether a jump is in progress.
        if (Input.GetButtonDown("Fire1"))
		{
			playerCtrl.ActionAttack();
		}
		if (Input.GetButtonDown("Fire2"))
		{
			playerCtrl.ActionAttackBomb();
		}
	}
}
