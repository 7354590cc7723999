/*
 * Loads the scene whose name the caller passes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour
{
	public void changeScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
