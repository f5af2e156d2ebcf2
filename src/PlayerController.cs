/*
 * Runs the player character: loads HP and carried score from PlayerPrefs on Awake, turns action
 * calls into velocity and animator triggers, and each physics step settles jump state, braking,
 * facing and the camera. TurnToScene saves the high-score table, HP and score before loading a
 * scene; ActionClear goes through it to GameClear and carries the score on through the prevScore
 * key, which ActionDead resets to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : BaseCharactorController
{
	public const string HIGH_SCORE_KEY = "highScore";//最大点
	public const string HP_KEY = "hitPoint"; //体力
	public const string SCORE_KEY = "score"; //スコア

	public float offsetX = 0.0f;
	public float offsetY = 0.0f;

	float groundFriction;
	/// <summary>
	/// Public so EnemyController.Remove can add to it; NonSerialized keeps the inspector from
	/// storing a value, and Awake loads it from prevScore.
	/// </summary>
	[System.NonSerialized]
	public int Score;
	// the score carried in, which the previous stage's clear saved in the high-score table
	int prevScore;
	TextMesh hpText;
	TextMesh scoreText;
	GameObject hpbar;
	public float initHPMax=20;
	[Range(0.1f,100)]
	public float initSpeed=5f;
	public float cameraMargin = 100f;
	public float jumpHeight=30;

	AudioSource s_gun1;
	AudioSource s_gun2;
	AudioSource s_jump;

	public string THIS_STAGE = "Stage_1";
	public string NEXT_STAGE = "Stage_2";

	bool brakeEnabled = true;

	public static GameObject GetGameObject(){
		return GameObject.FindGameObjectWithTag ("Player");
	}
	public static Transform GetTransform(){
		return GameObject.FindGameObjectWithTag ("Player").transform;
	}

	public static PlayerController GetController(){
		return GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController>();
	}
	public static Animator GetAnimator(){
		return GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator>();
	}
	public float GetHP(){
		return hp;
	}

	protected override void Awake ()
	{
		base.Awake();
		speed = initSpeed;
		// TurnToScene refills hp before DataSave stores HP_KEY, so a value saved that way is a
		// full bar; with no key, initHPMax is used.
		SetHP(PlayerPrefs.HasKey(HP_KEY)?PlayerPrefs.GetFloat(HP_KEY):initHPMax,initHPMax);
		// prevScore holds the score at the last clear, or 0 after a death, so a run keeps scoring
		// across stages.
		Score = PlayerPrefs.GetInt ("prevScore");
		prevScore = Score;

		hpText = GameObject.Find("HP_Text").GetComponent<TextMesh>();
		scoreText = GameObject.Find("Score_Text").GetComponent<TextMesh>();
		hpbar = GameObject.Find("hpbar_on");
		s_gun1 = GameObject.Find ("PlayerGunSound1").GetComponent<AudioSource> ();
		s_gun2 = GameObject.Find ("PlayerGunSound2").GetComponent<AudioSource> ();
		s_jump = GetComponent<AudioSource> ();
		PlayerPrefs.SetString ("lastStage", THIS_STAGE);        
	}



    protected override void Update()
    {
        base.Update();
        hpText.text = "HP:" + this.hp.ToString();
        scoreText.text = "Score:" + Score.ToString();
        // HP 10 of 20 gives scale 0.5 at x -1.6; HP 0 gives scale 0 at x -3.2, so the bar's centre
        // moves left as it shrinks.
        hpbar.transform.localScale = new Vector3(hp / initHPMax, 1f, 1f);
        hpbar.transform.localPosition = new Vector3(-3.2f*(1f-hp / initHPMax), 0f, -1f);

    }
    protected override void FixedUpdateCharacter ()
	{
		//HPがマイナスならゲームオーバー
		if (hp <= 0) {
			ActionDead();
		}
		
		if (jumped) {
			//groundedを見和感による解除対策(1秒で強制解除)
			if (grounded && !groundedPrev || (grounded && Time.fixedTime > jumpStartTime+1.0f)) {
				animator.SetTrigger ("Idle");
				jumped = false;
			}
		}
		else {
			// gravityScale is reapplied each step only while no jump is in progress.
			GetComponent<Rigidbody2D>().gravityScale = gravityScale;
		}
		
		//今キャラの方向見てる
		transform.localScale = new Vector3 (basScaleX * dir, transform.localScale.y, transform.localScale.z);

		// While braking, speedVx is scaled by groundFriction every physics step.
		if(brakeEnabled){
			speedVx *= groundFriction;
		}


        // The camera follows the player's x plus offsetX, one unit lower in z, with y fixed at
        // offsetY.
        Vector3 cameraPos = transform.position - Vector3.forward + new Vector3(offsetX, 0f, 0f);

        Camera.main.transform.position = new Vector3(cameraPos.x, offsetY, cameraPos.z);
    }

	public override void ActionMove(float n){
		if (!activeSts)
			return;
		float prevDir = dir;
		brakeEnabled = false;
		// The result lies in 0..1 and is doubled below 0.5 for speed: n 0.3 gives 0.6 of
		// initSpeed, n 0.7 full speed.
		float speedFactor = Mathf.Clamp (Mathf.Abs (n), -1, 1);
		animator.SetFloat ("MoveSpeed", speedFactor);
		if (n != 0) {
			dir = Mathf.Sign (n);
			speedFactor = speedFactor < 0.5f ? speedFactor * 2 : 1.0f;
			speedVx = initSpeed * speedFactor * dir;
		} else {
			brakeEnabled = true;
		}
		if (prevDir != dir)
			brakeEnabled = true;
	}


	public void ActionJump(){
		if (grounded) {
			s_jump.Play ();
			animator.SetTrigger ("Jump");
			// Replaces the whole velocity, so horizontal velocity is 0 at take-off; jumpStartTime
			// feeds the one-second landing timeout.
			GetComponent<Rigidbody2D>().velocity = Vector2.up * jumpHeight;
			jumpStartTime = Time.fixedTime;
			jumped = true;
		}
	}
	public void ActionAttack(){
        // A jump in progress turns the attack into the scatter shot.
        if (jumped)
        {
            animator.SetTrigger("ATK_Scat");
        }
        else
        {
            animator.SetTrigger("ATK_Shot");

        }
    }
    public void ActionAttackC()
    {
        animator.SetTrigger("ATK_Scat");
    }

    public void ActionAttackBomb(){
		animator.SetTrigger("ATK_Bomb");
	}
	public void ActionDMG(float damage)
	{
		if (!activeSts)
			return;
		// Damage stops horizontal motion; when SetHP returns true, ActionDead runs and the DMG
		// trigger follows.
		speedVx = 0;
		if (SetHP(hp-damage,hpMax)){
			ActionDead();
		}
		animator.SetTrigger("DMG");
	}
	public void ActionHeal(float heal)
	{
		hp += heal;
		hp = initHPMax < hp ? initHPMax : hp;
	}
	public void ActionTrapped(float damage){
		GetComponent<Rigidbody2D>().velocity = Vector2.up*jumpHeight;
		ActionDMG(damage);
	}
	
	public void ActionDead()
	{
		activeSts = false;
		// Zeroing prevScore makes the next scene's Awake start Score at 0.
		PlayerPrefs.SetInt ("prevScore", 0);	
		animator.SetTrigger("Dead");
	}

	public void ActionFireOne (){
        Transform muzzleTransform = this.transform.Find("Muzzle");
		// Spawns the first fireObjectList entry at the child named Muzzle, owned by this player.
		GameObject bullet = Instantiate(fireObjectList[0],muzzleTransform.position,Quaternion.identity) as GameObject;
		bullet.GetComponent<FireBullet>().owner = this.transform;
	}
	
	public void ActionFireNum (int n){
        Transform muzzleTransform = this.transform.Find("Muzzle");

		// Spawns the first n entries; n above the list length throws IndexOutOfRangeException.
		for(int i = 0; i< n;i++){
            GameObject bullet = Instantiate(fireObjectList[i], muzzleTransform.position, Quaternion.identity) as GameObject;
			bullet.GetComponent<FireBullet>().owner = this.transform;
		}
	}

	public void ActionFireLast (){
        Transform muzzleTransform = this.transform.Find("Muzzle");
        GameObject bullet = Instantiate(fireObjectList[fireObjectList.Length-1], muzzleTransform.position, Quaternion.identity) as GameObject;
		bullet.GetComponent<FireBullet>().owner = this.transform;

	}

	public void ActionClear(){
		PlayerPrefs.SetInt (SCORE_KEY, 0);
		PlayerPrefs.SetString ("lastStage", THIS_STAGE);
		PlayerPrefs.SetString ("nextStage", NEXT_STAGE);
		// Written before TurnToScene, whose PlayerPrefs.Save call then stores it with the rest.
		PlayerPrefs.SetInt ("prevScore", Score);
		TurnToScene("GameClear");
	}

	//サウンドの再生用メソッド
	public void PlaySoundGun1(){
		s_gun1.Play ();
	}
	public void PlaySoundGun2(){
		s_gun2.Play ();
	}

	//ハイスコア用メソッド
	private void saveHighScore ()
	{
		// score1..score7 hold the scores in descending order. A score equal to an entry ranks
		// above it. With 50,40,30… and a score of 40, the rank is 1, the old 40 and everything
		// below move down one place, and the old score7 drops off. A run that goes on from an
		// earlier clear keeps one entry: its carried score's entry is the one that drops off.
		int[] highScores = new int[7];
		highScores[0] = PlayerPrefs.GetInt ("score1");
		highScores[1] = PlayerPrefs.GetInt ("score2");
		highScores[2] = PlayerPrefs.GetInt ("score3");
		highScores[3] = PlayerPrefs.GetInt ("score4");
		highScores[4] = PlayerPrefs.GetInt ("score5");
		highScores[5] = PlayerPrefs.GetInt ("score6");
		highScores[6] = PlayerPrefs.GetInt ("score7");

		int clearRank = 7;
		for (int i = 0; i < 7; i++) {
			if (highScores [i] <= this.Score) {
				clearRank = i;
				break;
			}
		}

		// prevRank falls back to the last slot; with a carried score, the last matching slot wins.
		int prevRank = 6;
		for (int i = 0; i < 7; i++) {
			if (prevScore > 0 && highScores [i] == prevScore)
				prevRank = i;
		}

		// When clearRank is 7 this loop runs zero times, so nothing shifts.
		for (int i = prevRank; i >clearRank; i--) {
			highScores [i] = highScores [i - 1];
		}

		// A score below all seven leaves the table unwritten.
		if (clearRank == 7)
			return;

		highScores [clearRank] = this.Score;

		PlayerPrefs.SetInt ("score1", highScores [0]);
		PlayerPrefs.SetInt ("score2", highScores [1]);
		PlayerPrefs.SetInt ("score3", highScores [2]);
		PlayerPrefs.SetInt ("score4", highScores [3]);
		PlayerPrefs.SetInt ("score5", highScores [4]);
		PlayerPrefs.SetInt ("score6", highScores [5]);
		PlayerPrefs.SetInt ("score7", highScores [6]);
	}
	
	private void saveHP ()
	{
		PlayerPrefs.SetFloat(HIGH_SCORE_KEY ,hp);
		PlayerPrefs.Save();
	}
	
	//データ（HPとスコアとハイスコア）の保存用メソッド

	private void DataSave ()
	{
		// The table is ranked from the Score and prevScore fields before HP and score are stored
		// and flushed.
		this.saveHighScore ();
		PlayerPrefs.SetFloat (HP_KEY, hp);
		PlayerPrefs.SetInt (SCORE_KEY, Score);
		PlayerPrefs.Save();
	}
	
	//シーンの切り替え用メソッド

	public void TurnToScene (string scene_name)
	{
		// Refills hp before saving, so the next scene starts with full HP.
		this.hp = initHPMax;
		this.DataSave();
		SceneManager.LoadScene(scene_name);
	}
}
