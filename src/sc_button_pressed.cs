using UnityEngine;

public class sc_button_pressed : MonoBehaviour {

	/// <summary>
	/// Set on tap by sc_button_manager_old and cleared by the script that handles it.
	/// </summary>
	public bool pressed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
