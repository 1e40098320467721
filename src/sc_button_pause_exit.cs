/*
 * Resumes from pause when the pressed flag is set: restores time, resumes the music, clears the
 * flag, and hides the pause camera after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class sc_button_pause_exit : MonoBehaviour {

	private GameObject stateMachine;
	public Camera camPause;

	// Use this for initialization
	void Start () {
		stateMachine = GameObject.Find("_main_state_machine");
	}
	
	// Update is called once per frame
	void Update () {

		if(gameObject.GetComponent<sc_button_pressed>().pressed)
		{
			// Set before starting SpegniCam, since WaitForSeconds counts scaled time.
			Time.timeScale = 1;
			StartCoroutine(SpegniCam());
			stateMachine.GetComponent<AudioSource>().Play();
			gameObject.GetComponent<sc_button_pressed>().pressed = false;
		}
	}

	IEnumerator SpegniCam () {
		
		yield return new WaitForSeconds(0.2f);
		camPause.gameObject.SetActive(false);
		
	}
}
