/*
 * On a Fire1 press, saves lastStage as MainStage1 and EXTRA as 1, then loads MainMenu.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class AllClear : MonoBehaviour {

    void Update(){
        if (Input.GetButtonDown("Fire1"))
        {
            PlayerPrefs.SetString("lastStage", "MainStage1");
            PlayerPrefs.SetInt("EXTRA", 1);
            SceneManager.LoadScene("MainMenu");
        }
    }
	
}
