/*
 * Runs the same menu with a fourth item, Extra, reusing the inherited sprite, audio, save and
 * deleteKey fields and the Inspector clips and FirstStage. Its Awake does the base set-up without
 * the EXTRA check and also finds the Extra sprites. Update adds Extra, which loads
 * StageExtrafinal, and its delete sequence reloads MainMenu after erasing data. ChangeState walks
 * a four-item ring and ApplyState sets all four sprite pairs.
 */
using UnityEngine;

// SceneManagerクラスを使用するのに必要
using UnityEngine.SceneManagement;

public class MainMenuZwei : MainMenuManager
{
	/// <summary>
	/// ex is enabled while Extra is not chosen and ex_ while it is, matching the other plain and
	/// underscore pairs.
	/// </summary>
	protected SpriteRenderer ex;
	protected SpriteRenderer ex_;

	// Use this for initialization
	void Awake ()
	{
		// SpriteRenderer
		st = GameObject.Find ("Start").GetComponent<SpriteRenderer> ();
		st_ = GameObject.Find ("Start_").GetComponent<SpriteRenderer> ();
		lo = GameObject.Find ("Load").GetComponent<SpriteRenderer> ();
		lo_ = GameObject.Find ("Load_").GetComponent<SpriteRenderer> ();
		sc = GameObject.Find ("Score").GetComponent<SpriteRenderer> ();
		sc_ = GameObject.Find ("Score_").GetComponent<SpriteRenderer> ();
		ex = GameObject.Find ("Extra").GetComponent<SpriteRenderer> ();
		ex_ = GameObject.Find ("Extra_").GetComponent<SpriteRenderer> ();

		// Audio
		as_Button = gameObject.AddComponent<AudioSource>();
		as_Button.playOnAwake = false;
		as_Button.clip = a_Button;
		as_Theme = gameObject.AddComponent<AudioSource>();
		as_Theme.playOnAwake = false;
		as_Theme.clip = a_Theme;
		as_Theme.loop = true;
		as_Theme.volume = 0.5f;
		as_Theme.Play();

		deleteKey = 0;

		// lastStageの有無を確認
		canLoad = PlayerPrefs.HasKey ("lastStage");

		// 前のスコアを0にしておく（Game:GameOverのちょっとしたバグ対策）
		PlayerPrefs.SetInt("prevScore", 0);

		if (canLoad)
			GameObject.Find ("Load_glay").GetComponent<SpriteRenderer> ().enabled = false;

		ApplyState ();
	}


	// Update is called once per frame
	void Update ()
	{

		if(Input.GetKeyDown(KeyCode.UpArrow)
			|| Input.GetKeyDown(KeyCode.LeftArrow))
			moving = 1f;
		
		if(Input.GetKeyDown(KeyCode.DownArrow)
			|| Input.GetKeyDown(KeyCode.RightArrow))
			moving = -1f;

		// マウス操作は面倒なので、やめとく

		// 状態を変えて適応する
		ChangeState (moving);

		// どこで決定ボタンを押しているかで処理を分ける
		if (menuType == MenuType.Start)
		{
			// For NewGame
			if(Input.GetButtonDown("Fire1"))
			{
				// A new game goes to the Inspector's FirstStage, which is Stage_1 unless it is
				// changed there.
				SceneManager.LoadScene(FirstStage);
			}
		}
		else if (menuType == MenuType.Load)
		{
			// For LoadGame
			if(Input.GetButtonDown("Fire1"))
			{
				// ロードするステージへ移動
				SceneManager.LoadScene(PlayerPrefs.GetString("lastStage"));
			}
		}
		else if (menuType == MenuType.Score)
		{
			// For Score
			if(Input.GetButtonDown("Fire1"))
			{
				SceneManager.LoadScene("Score");
			}
		}
		else if (menuType == MenuType.Extra)
		{
			// For Extra
			if(Input.GetButtonDown("Fire1"))
			{
				SceneManager.LoadScene("StageExtrafinal");
			}
		}

		// moving は必ず 0 に戻すこと
		moving = 0f;

		// DELETE DATA
		switch (deleteKey)
		{
		case 0:
			// Progress through D, E, L, E, T, E is kept across frames in the inherited deleteKey.
			if (Input.GetKeyDown(KeyCode.D))
				deleteKey++;
			else if (Input.anyKeyDown)
				deleteKey = 0;
			break;
		case 1:
			if (Input.GetKeyDown(KeyCode.E))
				deleteKey++;
			else if (Input.anyKeyDown)
				deleteKey = 0;
			break;
		case 2:
			if (Input.GetKeyDown(KeyCode.L))
				deleteKey++;
			else if (Input.anyKeyDown)
				deleteKey = 0;
			break;
		case 3:
			if (Input.GetKeyDown(KeyCode.E))
				deleteKey++;
			else if (Input.anyKeyDown)
				deleteKey = 0;
			break;
		case 4:
			if (Input.GetKeyDown(KeyCode.T))
				deleteKey++;
			else if (Input.anyKeyDown)
				deleteKey = 0;
			break;
		case 5:
			if (Input.GetKeyDown(KeyCode.E))
			{
				// After DeleteAll the EXTRA key is gone, so the MainMenu scene loaded next does
				// not send the player back here; the lines after LoadScene still run this frame.
				PlayerPrefs.DeleteAll();
				canLoad = false;
				GameObject.Find ("Load_glay").GetComponent<SpriteRenderer> ().enabled = true;
				menuType = MenuType.Start;
				deleteKey = 0;
				SceneManager.LoadScene("MainMenu");
				ApplyState();
			}
			else if (Input.anyKeyDown)
				deleteKey = 0;
			break;
		}
	}

	/* 
	 * プレイヤーが光らせている選択肢を「1つ移動」させる
	 * m が + なら下に移動
	 * m が - なら上に移動
	 */
	void ChangeState(float m)
	{
		if (m == 0f)
			return;

		// m が正なら下へ
		if (menuType == MenuType.Start)
		{
			// The ring here is Start, Load, Score, Extra: negative m goes forward, positive m goes
			// backward, and Load is skipped without a save. For example, m = +1 on Start gives
			// Extra, and m = -1 on Score gives Extra.
			if(m<0f)
				menuType = canLoad ? MenuType.Load : MenuType.Score;
			else
				menuType = MenuType.Extra;
		}
		else if (menuType == MenuType.Load)
		{
			if(m<0f)
				menuType = MenuType.Score;
			else
				menuType = MenuType.Start;
		}
		else if (menuType == MenuType.Score)
		{
			if(m<0f)
				menuType = MenuType.Extra;
			else
				menuType = canLoad ? MenuType.Load : MenuType.Start;
		}
		else if (menuType == MenuType.Extra)
		{
			// Extra closes the ring: forward goes back to Start, and backward goes to Score.
			if(m<0f)
				menuType = MenuType.Start;
			else
				menuType = MenuType.Score;
		}

		as_Button.Play();

		// 適応
		ApplyState ();
	}

	/*
	 * 状態を適応する
	 */
	void ApplyState()
	{
		// Every branch sets all eight sprites, so no pair left from the previous choice can stay
		// enabled.
		if (menuType == MenuType.Start)
		{
			st.enabled = false;
			st_.enabled = true;
			lo.enabled = true;
			lo_.enabled = false;
			sc.enabled = true;
			sc_.enabled = false;
			ex.enabled = true;
			ex_.enabled = false;
		}
		else if (menuType == MenuType.Load)
		{
			st.enabled = true;
			st_.enabled = false;
			lo.enabled = false;
			lo_.enabled = true;
			sc.enabled = true;
			sc_.enabled = false;
			ex.enabled = true;
			ex_.enabled = false;
		}
		else if (menuType == MenuType.Score)
		{
			st.enabled = true;
			st_.enabled = false;
			lo.enabled = true;
			lo_.enabled = false;
			sc.enabled = false;
			sc_.enabled = true;
			ex.enabled = true;
			ex_.enabled = false;
		}
		else if (menuType == MenuType.Extra)
		{
			st.enabled = true;
			st_.enabled = false;
			lo.enabled = true;
			lo_.enabled = false;
			sc.enabled = true;
			sc_.enabled = false;
			ex.enabled = false;
			ex_.enabled = true;
		}
	}

}
