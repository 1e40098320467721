/*
 * On a physics step where this object's sc_button_pressed flag is set, copies the public stato
 * into the sc_state_machine on "_state_machine", then clears the flag.
 */
using UnityEngine;

public class sc_button_state_machine : MonoBehaviour {
	GameObject stateMachine; //globale
	public int stato;

	// Use this for initialization
	void Start () {
	
		// The lookup by name happens once; if no object has that name, FixedUpdate throws on the
		// first press.
		stateMachine = GameObject.Find("_state_machine");
	}

	
	
	void FixedUpdate () {
		
		if(gameObject.GetComponent<sc_button_pressed>().pressed == true){
			stateMachine.GetComponent<sc_state_machine>().stato = stato;
			gameObject.GetComponent<sc_button_pressed>().pressed = false;
				
		}

	}
}
