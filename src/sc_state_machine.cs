using UnityEngine;

/// <summary>
/// Scene state found by name "_state_machine": the state buttons write, and the top-ten chart
/// (points highest first, one photo material per row).
/// </summary>
public class sc_state_machine : MonoBehaviour {

	public int stato;
	public int[] classificaPunti;
	public Material[] materialScore;
}
