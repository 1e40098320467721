using UnityEngine;

/// <summary>
/// Shows the nickname on its own tk2dTextMesh.
/// </summary>
public class sc_nickname_insert : MonoBehaviour {

	public void NickNow (string nick) {
		GetComponent<tk2dTextMesh>().text = nick;
	}
}
