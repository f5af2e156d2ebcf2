/*
 * Waits lapseTime seconds, then shows a Resume/Quit overlay whose sprites Awake finds by name, and
 * reads the arrow keys and Fire1 while it is up. Update opens the overlay once through Paused.
 * Arrow keys make ChangeState flip pauseType, and ApplyState swaps the matching sprite pairs.
 * Resume reloads the stage saved under lastStage. Quit takes two Fire1 presses, the first of which
 * shows Confirm.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GameOver : MonoBehaviour
{
	protected SpriteRenderer re;
	protected SpriteRenderer re_;
	protected SpriteRenderer re_b;
	protected SpriteRenderer qu;
	protected SpriteRenderer qu_;
	protected SpriteRenderer qu_b;
	protected MenuType pauseType;

	protected SpriteRenderer pb;
	protected MeshRenderer con;
    protected AudioSource s_button;

    public float lapseTime = 3f;
    public bool paused; // 一時停止フラグ
	protected float moving;

    protected float time;

	// Use this for initialization
	void Start ()
	{
	
	}

	void Awake()
	{
		// 見つけてとっといて
		pb = GameObject.Find ("Pause_Black").GetComponent<SpriteRenderer> ();
		re = GameObject.Find ("Resume").GetComponent<SpriteRenderer> ();
		re_ = GameObject.Find ("Resume_").GetComponent<SpriteRenderer> ();
		re_b = GameObject.Find ("Resume_back").GetComponent<SpriteRenderer> ();
		qu = GameObject.Find ("Quit").GetComponent<SpriteRenderer> ();
		qu_ = GameObject.Find ("Quit_").GetComponent<SpriteRenderer> ();
		qu_b = GameObject.Find ("Quit_back").GetComponent<SpriteRenderer> ();
		con = GameObject.Find ("Confirm").GetComponent<MeshRenderer> ();

		// 何もかくさず始める
		pauseType = MenuType.Resume;

        // 音
        s_button = GameObject.Find("ButtonSE").GetComponent<AudioSource>();

        time = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // This check runs before time grows, so the overlay opens on the first frame after the
        // total passes lapseTime; the paused check keeps Paused from running more than once.
        if (time > lapseTime)
        {
            if (!paused)
                Paused();
            paused = true;
        }
        // Counts the time elapsed between frames, so the wait is lapseTime seconds at any frame rate.
        time += Time.deltaTime;
        if (!paused)
            return;


		// With only two items, any arrow key just flips the choice; moving is cleared at the end
		// of the frame, so each press moves the choice once.
		if(Input.GetKeyDown(KeyCode.UpArrow)
			|| Input.GetKeyDown(KeyCode.RightArrow)
			|| Input.GetKeyDown(KeyCode.DownArrow)
			|| Input.GetKeyDown(KeyCode.LeftArrow))
			moving = 1f;

		ChangeState (moving);

		// decide
		if (pauseType == MenuType.Resume)
		{
			// For Resume
			if (Input.GetButtonDown ("Fire1"))
			{
				paused = false;
				SceneManager.LoadScene (PlayerPrefs.GetString ("lastStage"));
			}
		}
		else if (pauseType == MenuType.Quit)
		{
			// For Quit
			if(Input.GetButtonDown("Fire1"))
			{
				// For showing confirmation
				if (!con.enabled)
				{
					// The first press only shows Confirm and puts the choice back on Resume.
					// Confirm stays up because ApplyState never touches it, so moving back to Quit
					// and pressing Fire1 again leaves for MainMenu.
					con.enabled = true;
					pauseType = MenuType.Resume;
					ApplyState ();
				}
				else
				{
					// Go to MainMenu
					Unpaused ();
					SceneManager.LoadScene("MainMenu");
				}
			}
		}

		// Initialize
		moving = 0f;

	}

	/// <summary>
	/// Leaves the same sprites showing as ApplyState does for Resume, which Awake set as the
	/// starting choice; Confirm starts hidden.
	/// </summary>
	void Paused()
	{
		pb.enabled = true;
		re.enabled = true;
		re_b.enabled = true;
		qu_.enabled = true;
		qu_b.enabled = true;
		// 入力されているキーに対応するメニューを暗くさせておく
		re_.enabled = false;
		qu.enabled = false;
		con.enabled = false;
	}

	void Unpaused()
	{
		// 要素をすべて隠す
		pb.enabled = false;
		re.enabled = false;
		re_.enabled = false;
		re_b.enabled = false;
		qu.enabled = false;
		qu_.enabled = false;
		qu_b.enabled = false;
		con.enabled = false;
	}

	/* 
	 * 状態を変える
	 */
	void ChangeState(float m)
	{
		if (m == 0f)
			return;

		// Change
		if (pauseType == MenuType.Resume)
			pauseType = MenuType.Quit;
		else if (pauseType == MenuType.Quit)
			pauseType = MenuType.Resume;

		s_button.Play();

		// display
		ApplyState ();
	}

	/* 
	 * 状態を適応
	 */
	void ApplyState()
	{
		if (pauseType == MenuType.Resume)
		{
			re.enabled = true;
			re_.enabled = false;
			qu.enabled = false;
			qu_.enabled = true;
		}
		else if (pauseType == MenuType.Quit)
		{
			re.enabled = false;
			re_.enabled = true;
			qu.enabled = true;
			qu_.enabled = false;
		}

	}


}
