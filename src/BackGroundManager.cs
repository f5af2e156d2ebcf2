/*
 * Moves a background layer by rate times the player's x movement each frame, snapping it back
 * beside the player once it drifts over 6.4 units away.
 */
using UnityEngine;

public class BackGroundManager : MonoBehaviour {
    // parameter
    protected float playerPrevPos;
    protected float playerPos;
    // object
    protected GameObject player;
    protected Vector3 homePos;
    // Public var
    public float rate = 0.5f;

	// Use this for initialization
	void Awake () {
        player = GameObject.Find("Player");
        homePos = this.transform.position;
        playerPrevPos = player.transform.position.x;

	}
	
	// Update is called once per frame
	void Update () {
        playerPos = player.transform.position.x;
        this.transform.position += Vector3.right* (playerPos -playerPrevPos)*rate;

        Vector3 pos = this.transform.position;
        // At rate 0.5 the layer falls 0.5 units behind per unit the player moves, so from zero
        // drift it snaps after about 12.8 units.
        if (pos.x< -6.4 + homePos.x + playerPos) {
            this.transform.position = homePos + Vector3.right * playerPos;
        }
        if (this.transform.position.x > 6.4 + homePos.x + playerPos) {
            this.transform.position = homePos + Vector3.right * playerPos;
        }
        playerPrevPos = playerPos;
    }
}
