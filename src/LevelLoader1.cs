using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void L1(){
		// Scenes are loaded by name, so each name must be in the build settings.
		SceneManager.LoadScene ("Level1");
	}
	public void L2(){
		SceneManager.LoadScene ("Level2");
	}
	public void L3(){
		SceneManager.LoadScene ("Level3");
	}
	public void L4(){
		SceneManager.LoadScene ("Level4");
	}
	public void L5(){
		SceneManager.LoadScene ("Level5");
	}
	
}
