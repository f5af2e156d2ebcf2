/*
 * Each frame, loads the scene named by the stored "nextStage" preference, either right away when
 * it reads "AllClear" or once Fire1 is pressed.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class GameClearManager : MonoBehaviour
{
    void Update()
    {
        if (PlayerPrefs.GetString("nextStage") == "AllClear")
        {
            SceneManager.LoadScene(PlayerPrefs.GetString("nextStage"));
        }

        if (Input.GetButtonDown("Fire1"))
        {
            SceneManager.LoadScene(PlayerPrefs.GetString("nextStage"));
        }
    }
}
