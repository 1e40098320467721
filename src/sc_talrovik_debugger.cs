/*
 * Writes mex into the TextMesh of the debugText entry at index; index must fall within the array.
 */
using UnityEngine;

public class sc_talrovik_debugger : MonoBehaviour {
	public GameObject[] debugText;



	// Use this for initialization
	void Start () {
	
	}
	
	public void DebugW(string mex, int index){
		debugText[index].GetComponent<TextMesh>().text = mex; 
	

	}
}
