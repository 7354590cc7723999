/*
 * Opens GameMenu if PlayerPrefs holds userid, else MainMenu; the argument is ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startup : MonoBehaviour
{
	void startup_checks(string s)
	{
		if (PlayerPrefs.HasKey("userid"))
		{
			SceneManager.LoadScene("GameMenu");
		}
		else
		{
			SceneManager.LoadScene("MainMenu");
		}
	}
}
