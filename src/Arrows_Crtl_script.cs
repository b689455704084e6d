/*
 * Swaps one guide arrow for the next while the player stays in this trigger; in Level2 the swap
 * waits for patientIN.ArrowOn, which Start resets to false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Arrows_Crtl_script : MonoBehaviour {


	public GameObject Arrow1;
	public GameObject Arrow2;

	// Use this for initialization
	void Start () {
		patientIN.ArrowOn = false;
	}
	
	// Update is called once per frame
	void Update () {
		

	}

	void OnTriggerStay(Collider a){
		if (a.tag == "Player") {
			if(SceneManager.GetActiveScene().name == "Level2")
			{
				Arrow1.SetActive (false);

				if (patientIN.ArrowOn == true) {
					Arrow2.SetActive (true);
					// Deactivating this trigger ends further OnTriggerStay calls, so the swap runs
					// once.
					this.gameObject.SetActive (false);
				} 




			}
			else
			{
				Arrow1.SetActive (false);
				Arrow2.SetActive (true);
				this.gameObject.SetActive (false);

			}
		}

	}
	}
