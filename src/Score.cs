/*
 * Shows the seven saved scores, score1 to score7, as TextMesh lines labelled 1st to 7th and padded
 * to six digits, and returns to MainMenu on Fire1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Score : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{

		TextMesh s1 = GameObject.Find ("Score1").GetComponent<TextMesh> ();
		TextMesh s2 = GameObject.Find ("Score2").GetComponent<TextMesh> ();
		TextMesh s3 = GameObject.Find ("Score3").GetComponent<TextMesh> ();
		TextMesh s4 = GameObject.Find ("Score4").GetComponent<TextMesh> ();
		TextMesh s5 = GameObject.Find ("Score5").GetComponent<TextMesh> ();
		TextMesh s6 = GameObject.Find ("Score6").GetComponent<TextMesh> ();
		TextMesh s7 = GameObject.Find ("Score7").GetComponent<TextMesh> ();

		// Missing keys read as 0, which shows as 000000.
		int p1 = PlayerPrefs.GetInt ("score1");
		int p2 = PlayerPrefs.GetInt ("score2");
		int p3 = PlayerPrefs.GetInt ("score3");
		int p4 = PlayerPrefs.GetInt ("score4");
		int p5 = PlayerPrefs.GetInt ("score5");
		int p6 = PlayerPrefs.GetInt ("score6");
		int p7 = PlayerPrefs.GetInt ("score7");

		// 表示スコア更新
		s1.text = "1st: " + i2s(p1);
		s2.text = "2nd: " + i2s(p2);
		s3.text = "3rd: " + i2s(p3);
		s4.text = "4th: " + i2s(p4);
		s5.text = "5th: " + i2s(p5);
		s6.text = "6th: " + i2s(p6);
		s7.text = "7th: " + i2s(p7);

	}

	string i2s(int i)
	{
		string s = string.Empty;

		// Zero and negative scores skip the logarithm, which has no finite value there.
		if (i <= 0)
		{
			s = "000000";
		}
		else
		{
			// order is the digit count. For 4520, Log10 gives 3.65, so order is 4 and two zeros
			// are added, giving 004520. Numbers with six or more digits get no padding.
			int order = (int)Mathf.Log10 (i) + 1;
			for (; order < 6; order++)	// UPPER BORDER
				s += "0";
			s += i.ToString ();
		}

		return s;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// any
		if (Input.GetButtonDown("Fire1"))
		{
			SceneManager.LoadScene("MainMenu");
		}

	}
}
