/*
 * Clears this object's sc_button_pressed flag on every physics step, so a registered press lasts
 * only until the next FixedUpdate.
 */
using UnityEngine;

public class sc_button_base : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	
	
	
	void FixedUpdate () {

		if(gameObject.GetComponent<sc_button_pressed>().pressed == true){

				gameObject.GetComponent<sc_button_pressed>().pressed = false;
				 
		}
				
	}
}
