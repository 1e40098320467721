using UnityEngine;

/// <summary>
/// Text field shown in its own tk2dTextMesh; while active it takes typed characters, and Enter
/// confirms a non-empty text as the nickname.
/// </summary>
public class sc_input_field_manager : MonoBehaviour {

	public GameObject ztools;
	private sc_tools toolz;
	private string testo = "";

	// Use this for initialization
	void Start () {
		toolz = ztools.GetComponent<sc_tools>();
	}

	public void TextInputNow (string t) {
		testo = t;
		Mostra();
	}

	// Update gira solo con l'oggetto attivo
	void Update () {
		if (Input.inputString.Length == 0) {
			return;
		}
		foreach (char c in Input.inputString) {
			if (c == '\b') {
				if (testo.Length > 0) {
					testo = testo.Substring(0, testo.Length - 1);
				}
			} else if (c == '\n' || c == '\r') {
				// campo vuoto: non conferma niente
				if (testo.Length > 0) {
					toolz.nickname = testo;
					toolz.nicknameReady = true;
				}
			} else {
				testo += c;
			}
		}
		Mostra();
	}

	private void Mostra () {
		GetComponent<tk2dTextMesh>().text = testo;
	}
}
