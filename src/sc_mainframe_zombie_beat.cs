using UnityEngine;

/// <summary>
/// Zombie Beat game core driven by sc_state_machine_zombie_beat: start, pause, resume, stop and
/// leaving the taj.
/// </summary>
public class sc_mainframe_zombie_beat : MonoBehaviour {

	public float speed;
	public int punti;
	public float speedIniziale; // velocità a inizio partita (inspector)
	public GameObject zombieManager;
	public GameObject taj;
	private float speedPausa; // velocità tenuta durante la pausa

	public void GameStart () {
		punti = 0;
		speed = speedIniziale;
		speedPausa = speedIniziale; // quella che PauseExit rimette
		// uno zombie arriva camminando da lontano
		zombieManager.GetComponent<sc_zombie_manager>().Reset();
	}

	public void Pause () {
		speedPausa = speed;
		speed = 0;
		Time.timeScale = 0;
	}

	public void PauseExit () {
		speed = speedPausa;
		Time.timeScale = 1;
	}

	public void GameStop () {
		speed = 0;
		Time.timeScale = 1;
	}

	public void EscoDalTaj () {
		// spegne la particella del taj; poi il gioco riprende (stato 1200)
		taj.GetComponent<sc_taj>().Reset();
	}
}
