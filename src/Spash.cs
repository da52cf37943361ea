/*
 * Loads the scene named levelName after timeToWait seconds, scheduled once on Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Spash : MonoBehaviour
{
	public float timeToWait = 0;
	public string levelName;
    // Use this for initialization
    void Start()
    {
        Invoke("LoadLevel", timeToWait);
    }


	void LoadLevel()
	{
		SceneManager.LoadScene (levelName);
	}
}
