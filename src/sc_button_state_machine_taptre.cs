/*
 * When ButtonCommand is invoked, sets the sc_state_machine_taptre on "_state_machine_taptre" to
 * OnPressedGoToState, then starts Buzz, which only logs before and after a 0.1 s wait.
 */
using UnityEngine;
using System.Collections;

public class sc_button_state_machine_taptre : MonoBehaviour {
	public int OnPressedGoToState;
	public float bumpTime;
	public GameObject state_machine;
	
	// Use this for initialization
	void Start () {
		state_machine = GameObject.Find("_state_machine_taptre");
	
	}

	void ButtonCommand(){
			state_machine.GetComponent<sc_state_machine_taptre>().stato = OnPressedGoToState;
		StartCoroutine(Buzz());
	}
	
	//Coroutine for pressbutton command
	IEnumerator Buzz(){
		Debug.Log ("entra");
		yield return new WaitForSeconds (0.1f);
		Debug.Log ("esce");
		
	}
}
