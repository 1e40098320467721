/*
 * When the shared pressed flag is set, shows the pause camera, pauses the state machine's music,
 * freezes time, then clears the flag so it fires once.
 */
using UnityEngine;

public class sc_button_pause : MonoBehaviour {

	private GameObject stateMachine;
	public Camera camPause;

	// Use this for initialization
	void Start () {
	
		stateMachine = GameObject.Find("_main_state_machine");
	}
	
	void FixedUpdate () {
	

		if(gameObject.GetComponent<sc_button_pressed>().pressed)
		{
			camPause.gameObject.SetActive(true);
			stateMachine.GetComponent<AudioSource>().Pause();
			Time.timeScale = 0;
			gameObject.GetComponent<sc_button_pressed>().pressed = false;
		}
	}
}
