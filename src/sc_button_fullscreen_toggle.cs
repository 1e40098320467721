/*
 * Toggles fullscreen on each ButtonCommand call, then starts a coroutine that logs before and
 * after a short wait.
 */
using UnityEngine;
using System.Collections;

public class sc_button_fullscreen_toggle : MonoBehaviour {
	public int OnPressedGoToState;
	public float bumpTime;
	public GameObject state_machine;
	
	// Use this for initialization
	void Start () {
		// The lookup by name returns null if no such object exists in the scene.
		this.state_machine = GameObject.Find("_state_machine_pierrot");
		
	}

	void ButtonCommand() {
		
		Screen.fullScreen = !Screen.fullScreen;
		StartCoroutine(Buzz());
	}
	IEnumerator Buzz() {
		Debug.Log("entra");
		// Waits 0.1 seconds of scaled game time before the second log.
		yield return new WaitForSeconds(0.1f);
		
		Debug.Log("esce");
	}
	
	
}
