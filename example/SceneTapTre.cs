// TapTre: the simple screen set (taptre) and the full one with the ball round and the chart board (taptrebis).
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// "_state_machine_taptre": menu (ui_0 at the GUI centre, ui_1 in place) and chart (ui_2 pinned at the upper right
	/// corner, its panel "classifica" hanging inside the view), a button in each.
	/// </summary>
	static void Taptre()
	{
		sc_tools toolz = Strumenti();
		Camera[] posizioni = PosizioniCamera();
		Transform gui = Oggetto("_GUI", Vector3.zero).transform;
		Transform[] ui = Schermate(3, gui);
		Transform[] pannelli = { ui[0], Sagoma("classifica", new Vector3(-3, -2.5f, 0), new Vector3(5.5f, 4.5f, 0.1f), ui[2]).transform };
		string[] bottoni = { "bottone_classifica", "bottone_menu" };
		for (int i = 0; i < 2; i++)
		{
			sc_button_state_machine_taptre b = Bottone(bottoni[i], new Vector3(0, -1, -0.1f), new Vector3(2, 0.5f, 0.1f), pannelli[i]).AddComponent<sc_button_state_machine_taptre>();
			b.OnPressedGoToState = i == 0 ? 100 : 50;
			b.bumpTime = 0.1f;
		}
		sc_state_machine_taptre sm = Oggetto("_state_machine_taptre", Vector3.zero).AddComponent<sc_state_machine_taptre>();
		sm.ui = ui;
		sm._GUI = gui;
		sm.cameraMain = Camera.main;
		sm.cameraPosizioni = posizioni;
		sm.versionManager = GameObject.Find("versionManager");
		sm.ztools = toolz.gameObject;
	}

	/// <summary>
	/// "_main_state_machine" (music + sc_state_machine_taptrebis) over 22 panels: ui_4 the nickname field, ui_7 game over
	/// with the score line, ui_10 the chart board, ui_13 the record line, ui_17 the nickname in the settings; "core" runs
	/// the ball round with the "ball" prefab (number "numero", trigger box).
	/// </summary>
	static void Taptrebis()
	{
		sc_tools toolz = Strumenti();
		Camera[] posizioni = PosizioniCamera();
		Transform[] ui = SchermateConClassifica(22, toolz, 4);
		TextMesh punteggio = Scritta("comunicazione_score", new Vector3(0, 1, -0.1f), ui[7]);

		GameObject palla = Bottone("ball", Vector3.zero, Vector3.one);
		palla.GetComponent<BoxCollider>().isTrigger = true;
		palla.AddComponent<sc_ball_taptre>().numero = Scritta("numero", new Vector3(0, 0, -0.6f), palla.transform).gameObject;
		Motore.Prefab(palla);
		sc_core_taptre core = Oggetto("core", Vector3.zero).AddComponent<sc_core_taptre>();
		core.ballBase = palla;
		core.maxBalls = 4;
		core.raggioBall = 0.5f;
		core.speedInitilal = 2;
		core.zPiano = 0;
		core.ztools = toolz.gameObject;

		GameObject main = Oggetto("_main_state_machine", Vector3.zero);
		main.AddComponent<AudioSource>().clip = Suono("musica");
		sc_state_machine_taptrebis sm = main.AddComponent<sc_state_machine_taptrebis>();
		sm.ui = ui;
		sm._GUI = ui[0].parent;
		sm.cameraMain = Camera.main;
		sm.cameraPosizioni = posizioni;
		sm.comunicazioneScore = punteggio.gameObject;
		sm.mainframe = core.gameObject;
		sm.versionManager = GameObject.Find("versionManager");
		sm.ztools = toolz.gameObject;
	}
}
