/*
 * Leaves pause by restoring time, restarting the state machine's music from its start, clearing
 * the pressed flag and hiding the pause camera 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class sc_button_pause_exit_restarting : MonoBehaviour {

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
			Time.timeScale = 1;
			// Stop before Play makes the clip start over instead of resuming.
			stateMachine.GetComponent<AudioSource>().Stop();
			stateMachine.GetComponent<AudioSource>().Play();
			StartCoroutine(SpegniCam());

			gameObject.GetComponent<sc_button_pressed>().pressed = false;
		}
	}
	
	IEnumerator SpegniCam () {
		
		yield return new WaitForSeconds(0.2f);
		camPause.gameObject.SetActive(false);
		
	}
}
