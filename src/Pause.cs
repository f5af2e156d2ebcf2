/*
 * Toggles a pause overlay with the Cancel button and freezes game time through Time.timeScale
 * while it is up. Awake finds the overlay sprites by name and hides them. While paused, the arrow
 * keys make ChangeState flip between Resume and Quit, and ApplyState swaps the sprite pairs.
 * Resume closes the overlay; Quit needs a second Fire1 after Confirm appears and then loads
 * MainMenu.
 */
using UnityEngine;

public class Pause : MonoBehaviour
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
	public bool paused; // 一時停止フラグ
	protected float moving;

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
		Unpaused ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Start flag
		if (Input.GetButtonDown ("Cancel"))
		{
			// When Cancel opens the overlay, the arrow keys and Fire1 below are read in that same
			// frame; when it closes the overlay, the early return skips them.
			paused = !paused;
			if (paused)
				Paused ();
			else
				Unpaused ();
		}

		// Status flag
		if(!paused)
			return;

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
				Unpaused ();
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
					con.enabled = true;
					pauseType = MenuType.Resume;
					ApplyState ();
				}
				else
				{
					// Go to MainMenu
					Unpaused ();
					// Unpaused runs first so Time.timeScale is back to 1, since the value would
					// otherwise carry into the loaded scene.
					UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
				}
			}
		}

		// Initialize
		moving = 0f;

	}

	void Paused()
	{
		// Update keeps running at timeScale 0, which is why the menu still takes input.
		Time.timeScale = 0f;

		pb.enabled = true;
		re.enabled = true;
		re_b.enabled = true;
		// The pause overlay always opens with Resume highlighted, so pauseType goes back to Resume.
		pauseType = MenuType.Resume;
		// re_, qu and Confirm are not touched here, because every way out of the pause goes
		// through Unpaused, which leaves them hidden.
		qu_.enabled = true;
		qu_b.enabled = true;
	}

	void Unpaused()
	{
		Time.timeScale = 1f;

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
		// Unlike the game-over overlay, moving here plays no sound.
		if (m == 0f)
			return;

		// Change
		if (pauseType == MenuType.Resume)
			pauseType = MenuType.Quit;
		else if (pauseType == MenuType.Quit)
			pauseType = MenuType.Resume;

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
