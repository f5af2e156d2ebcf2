/*
 * Runs a Start/Load/Score menu that is moved with the arrow keys and chosen with Fire1, and each
 * choice loads a scene. Awake redirects to MainMenuZwei when EXTRA is 1, finds a plain and an
 * underscore sprite for each item, builds the audio sources and checks for a lastStage save.
 * ChangeState moves menuType and ApplyState shows its sprites. Typing D, E, L, E, T, E erases the
 * saved data.
 */
using UnityEngine;

// SceneManagerクラスを使用するのに必要
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
	public AudioClip a_Theme;
	public AudioClip a_Button;

	protected SpriteRenderer st;
	protected SpriteRenderer st_;
	protected SpriteRenderer lo;
	protected SpriteRenderer lo_;
	protected SpriteRenderer sc;
	protected SpriteRenderer sc_;

	/// <summary>
	/// Never set in Awake, so it starts at its default, Start, the enum's first value.
	/// </summary>
	protected MenuType menuType;
	protected float moving;
	/// <summary>
	/// True when a lastStage save exists; when false, Load is skipped when moving and the Load_glay
	/// sprite stays enabled.
	/// </summary>
	protected bool canLoad;

	protected AudioSource as_Theme;
	protected AudioSource as_Button;

	// For deleting saved data
	protected int deleteKey;

	// INSPECTOR
	public string FirstStage = "Stage_1";


	// エディタ上でロードしてあるシーン名や、作成順で番号を指定することでロードできます。
	// しかし、シーンの順序が変わるとおかしくなるため推奨しません。

	void Awake()
	{
		// EXTRA が解放済みなら別メニューへ
		if (PlayerPrefs.HasKey ("EXTRA") && PlayerPrefs.GetInt ("EXTRA") == 1)
			SceneManager.LoadScene ("MainMenuZwei");

		// SpriteRenderer
		st = GameObject.Find ("Start").GetComponent<SpriteRenderer> ();
		st_ = GameObject.Find ("Start_").GetComponent<SpriteRenderer> ();
		lo = GameObject.Find ("Load").GetComponent<SpriteRenderer> ();
		lo_ = GameObject.Find ("Load_").GetComponent<SpriteRenderer> ();
		sc = GameObject.Find ("Score").GetComponent<SpriteRenderer> ();
		sc_ = GameObject.Find ("Score_").GetComponent<SpriteRenderer> ();

		// Audio
		as_Button = gameObject.AddComponent<AudioSource>();
		// Both sources are added at run time from the Inspector clips; only the theme loops, at
		// half volume, and ChangeState plays the button source on each move.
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

		// Up or Left gives +1 and Down or Right gives -1; when both kinds are pressed in one frame
		// the later check wins, so the result is -1.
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

		// moving は必ず 0 に戻すこと
		moving = 0f;

		// DELETE DATA
		switch (deleteKey)
		{
		// Each correct letter advances deleteKey by one step; any other key, including a D pressed
		// while an E is expected, sends it back to 0.
		case 0:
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
				// Erases every PlayerPrefs key, so the save, the scores and EXTRA all go;
				// Load_glay is re-enabled and the choice moves to Start so it cannot rest on an
				// unusable Load.
				PlayerPrefs.DeleteAll();
				canLoad = false;
				GameObject.Find ("Load_glay").GetComponent<SpriteRenderer> ().enabled = true;
				menuType = MenuType.Start;
				deleteKey = 0;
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
			// menuType moves around the ring Start, Load, Score: negative m goes forward and
			// positive m goes backward, and Load is skipped without a save. For example, m = -1 on
			// Start gives Load, or Score when canLoad is false, and m = +1 on Start gives Score.
			if(m<0f)
				menuType = canLoad ? MenuType.Load : MenuType.Score;
			else
				menuType = MenuType.Score;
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
				menuType = MenuType.Start;
			else
				menuType = canLoad ? MenuType.Load : MenuType.Start;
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
		// Each item has a plain and an underscore sprite, and exactly one of each pair is enabled;
		// only the chosen item shows its underscore sprite.
		if (menuType == MenuType.Start)
		{
			st.enabled = false;
			st_.enabled = true;
			lo.enabled = true;
			lo_.enabled = false;
			sc.enabled = true;
			sc_.enabled = false;
		}
		else if (menuType == MenuType.Load)
		{
			st.enabled = true;
			st_.enabled = false;
			lo.enabled = false;
			lo_.enabled = true;
			sc.enabled = true;
			sc_.enabled = false;
		}
		else if (menuType == MenuType.Score)
		{
			st.enabled = true;
			st_.enabled = false;
			lo.enabled = true;
			lo_.enabled = false;
			sc.enabled = false;
			sc_.enabled = true;
		}
	}

}
