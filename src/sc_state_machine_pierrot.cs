using UnityEngine;

/// <summary>
/// Pierrot's state, found by name "_state_machine_pierrot" and written by its buttons.
/// </summary>
public class sc_state_machine_pierrot : MonoBehaviour {

	public int stato;
}
