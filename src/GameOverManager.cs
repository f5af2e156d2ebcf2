using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Any Fire1 press returns straight to the main menu.
/// </summary>
public class GameOverManager : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
	{

		if (Input.GetButtonDown ("Fire1"))
		{
			SceneManager.LoadScene("MainMenu");
		}
		
	}
}
