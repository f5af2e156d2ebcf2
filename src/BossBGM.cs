/*
 * Starts the boss music the first frame the Player object's x passes this object's x, and disables
 * the AudioSource on the Sound object.
 */
using UnityEngine;

public class BossBGM : MonoBehaviour {
    // object
    protected GameObject player;
    protected AudioSource as_bgm;
    // var
    protected bool play;
    protected bool playPrev;
    // component
    protected AudioSource sound;

    // Use this for initialization
    void Awake () {
        player = GameObject.Find("Player");
        as_bgm = this.gameObject.GetComponent<AudioSource>();
        play = false;
        playPrev = false;
        sound = GameObject.Find("Sound").GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 pl_pos = player.transform.position;
        // play latches true and is never cleared, so the play/playPrev edge fires only once.
        if (pl_pos.x> this.transform.position.x) {
            play = true;
        }
        if (play && (!playPrev)) {
            as_bgm.Play();
            sound.enabled = false;
        }
        playPrev = play;
	}
}
