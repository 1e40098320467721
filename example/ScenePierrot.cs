using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Pierrot: its state buttons and fullscreen switch (sent ButtonCommand, as a UI button does), the photographer,
	/// the tap buttons of sc_button_manager_old (tasto_N, pausa, tasto_stato; the pause screen's exit buttons live
	/// under "camera_pausa"), and the helpers. Buttons whose own script clears the pressed flag carry no sc_button_base.
	/// </summary>
	static void Pierrot()
	{
		sc_tools toolz = Strumenti();
		Camera principale = Camera.main;
		sc_state_machine chart = Classifica();
		// The main state machine: the music the pause buttons stop and start, and the BASE that takes the ui.
		GameObject main = Oggetto("_main_state_machine", Vector3.zero);
		AudioSource musica = main.AddComponent<AudioSource>();
		musica.clip = Suono("musica");
		musica.Play();
		sc_state_machine_BASE bas = main.AddComponent<sc_state_machine_BASE>();
		bas.ui = Schermate(2, Oggetto("_GUI", Vector3.zero).transform);
		bas.cameraMain = principale;
		bas.cameraPosizioni = PosizioniCamera();
		bas.versionManager = GameObject.Find("versionManager");
		bas.ztools = toolz.gameObject;

		Oggetto("_state_machine_pierrot", Vector3.zero).AddComponent<sc_state_machine_pierrot>();
		for (int i = 0; i < 3; i++)
			Bottone("pierrot_" + i, new Vector3(-4 + 2 * i, -2, 0), Vector3.one).AddComponent<sc_button_state_machine_pierrot>().OnPressedGoToState = 100 * (i + 1);
		Bottone("schermo_intero", new Vector3(2, -2, 0), Vector3.one).AddComponent<sc_button_fullscreen_toggle>();

		// The photographer: scatto, then no_piace and scatto_short when skipB is set, a flash at each shot.
		GameObject flash = Motore.Prefab(Sagoma("flash", Vector3.zero, new Vector3(0.5f, 0.5f, 0.1f)));
		GameObject ciccio = Sagoma("ciccio", new Vector3(-6, 2, 0), new Vector3(2, 3, 0.1f));
		Animation anim = ciccio.AddComponent<Animation>();
		anim.AddClip("scatto", 2f);
		anim.AddClip("no_piace", 1f);
		anim.AddClip("scatto_short", 0.5f);
		sc_ciccio_controller fotografo = ciccio.AddComponent<sc_ciccio_controller>();
		fotografo.flash = flash;
		fotografo.quiIstanziaFlash = Oggetto("qui_flash", new Vector3(1, 1, 0), ciccio.transform).transform;
		fotografo.stateMachine = chart.gameObject;

		// The tap buttons: the manager first, so a press it sets is seen by the Update scripts in the same frame.
		sc_button_manager_old tasti = Oggetto("tasti", Vector3.zero).AddComponent<sc_button_manager_old>();
		tasti.cam = principale;
		Camera pausa = Telecamera("camera_pausa", new Vector3(0, 0, -10), 60);
		GameObject[] b = {
			Bottone("tasto_0", new Vector3(-2, 2, 0), Vector3.one), Bottone("tasto_1", new Vector3(0, 2, 0), Vector3.one),
			Bottone("tasto_2", new Vector3(2, 2, 0), Vector3.one), Bottone("pausa", new Vector3(8, 4, 0), Vector3.one),
			Bottone("tasto_stato", new Vector3(4, 0, 0), Vector3.one),
			Bottone("pausa_esci", new Vector3(-2, -4, 10), Vector3.one, pausa.transform),
			Bottone("pausa_ricomincia", new Vector3(2, -4, 10), Vector3.one, pausa.transform) };
		tasti.buttons = b;
		foreach (GameObject t in b) t.AddComponent<sc_button_pressed>();
		for (int i = 0; i < 3; i++) b[i].AddComponent<sc_button_base>();
		b[3].AddComponent<sc_button_pause>().camPause = pausa;
		b[4].AddComponent<sc_button_state_machine>().stato = 300;
		b[5].AddComponent<sc_button_pause_exit>().camPause = pausa;
		b[6].AddComponent<sc_button_pause_exit_restarting>().camPause = pausa;
		pausa.gameObject.SetActive(false);

		// Helpers.
		Scritta("fps", new Vector3(-9, 5, 0), null).gameObject.AddComponent<sc_fps>().refresh = 0.5f;
		sc_talrovik_debugger debug = Oggetto("debugger", new Vector3(-9, -3, 0)).AddComponent<sc_talrovik_debugger>();
		debug.debugText = new GameObject[3];
		for (int i = 0; i < 3; i++) debug.debugText[i] = Scritta("debug_" + i, new Vector3(0, -0.5f * i, 0), debug.transform).gameObject;
		Sagoma("misura", new Vector3(8, -4, 0), new Vector3(2, 1, 0.1f)).AddComponent<sc_dim>();
		GameObject sfondo = Sagoma("sfondo", new Vector3(0, 0, 8), new Vector3(30, 20, 0.1f));
		sc_shift_offset scorre = sfondo.AddComponent<sc_shift_offset>();
		scorre.mat = sfondo.GetComponent<Renderer>().material;
		scorre.speed = 0.5f;
	}
}
