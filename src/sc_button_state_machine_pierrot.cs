/*
 * Sets the pierrot state machine's stato to OnPressedGoToState, then starts a coroutine that logs
 * once, waits 0.1 seconds and logs again.
 */
using UnityEngine;
using System.Collections;

public class sc_button_state_machine_pierrot : MonoBehaviour { 
	
	public int OnPressedGoToState;
	public float bumpTime;
	public GameObject state_machine;
	
	// Use this for initialization
	void Start () {
		state_machine = GameObject.Find("_state_machine_pierrot");
	}
	
	private void ButtonCommand(){
		state_machine.GetComponent<sc_state_machine_pierrot>().stato = OnPressedGoToState;
		StartCoroutine(Buzz());
	}
	
	IEnumerator Buzz(){
		Debug.Log("entra");
		yield return new WaitForSeconds(0.1f);
		Debug.Log("esce");
	}
	
}
