/*
 * Only holds an array of materials set in the Inspector; no code runs here.
 */
using UnityEngine;

public class sc_vernici : MonoBehaviour {

	public Material[] vernici;
	
}
