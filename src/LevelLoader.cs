using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider a)
	{
		if (a.gameObject.tag == "Player") {
			// Reloads the current scene, restarting the level when "Player" touches this trigger.
			SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
		}
	}
}
