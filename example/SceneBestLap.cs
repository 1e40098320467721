// Best Lap: the race on a closed track, offline or through Photon (best_lap), and its quiz version (best_lap_dob).
using UnityEngine;

public static partial class Scene
{
	/// <summary>best_lap: nickname box, main screen, race online (100) or offline (105), start lights, standings.</summary>
	static void BestLap()
	{
		// Strumenti runs first because it makes the "Main Camera" tagged MainCamera that
		// Camera.main returns below, the "cameraGui" the throttle button is given, and the
		// "versionManager" object.
		sc_tools toolz = Strumenti();
		// "_GUI" has to exist before Totem runs, because Totem finds it by name with
		// GameObject.Find, which yields null if no such object exists yet.
		Transform gui = Oggetto("_GUI", Vector3.zero).transform;
		sc_state_machine_best_lap sm = Oggetto("_main_state_machine", Vector3.zero).AddComponent<sc_state_machine_best_lap>();
		sm.gameObject.AddComponent<AudioSource>();
		// Seven blank panels, ui_0 to ui_6; the code below takes over indexes 2 to 6, and 0 and 1
		// stay blank.
		sm.ui = Schermate(7, gui);
		sm.ztools = toolz.gameObject;
		sm.cameraMain = Camera.main;
		Camera[] preset = PosizioniCamera();
		// Indexes 0 and 1 are the presets, already disabled by PosizioniCamera; 2 to 4 are track
		// views made here.
		sm.cameraPosizioni = new[] { preset[0], preset[1], Telecamera("cam_griglia", new Vector3(-30, 0, -10), 30),
			Telecamera("cam_curva", new Vector3(60, 10, -20), 45), Telecamera("cam_alto", new Vector3(0, 0, -30), 60) };
		// Telecamera leaves cameras enabled, so only the three new ones are switched off; an
		// enabled one could be picked by Program's Schermo, which takes the first enabled camera
		// that sees a point.
		for (int i = 2; i < 5; i++) sm.cameraPosizioni[i].enabled = false;
		sc_vernici vernici = Oggetto("vernici", Vector3.zero).AddComponent<sc_vernici>();
		vernici.vernici = new[] { Materiale("rosso"), Materiale("blu"), Materiale("verde"), Materiale("giallo") };
		// Channels per index: 0 gives (1,0,0) red, 1 gives (0,0,1) blue, 2 gives (0,1,0) green, 3
		// gives (1,1,0) yellow, matching the material names.
		for (int i = 0; i < 4; i++) vernici.vernici[i].color = new Color(i == 0 || i == 3 ? 1 : 0, i >= 2 ? 1 : 0, i == 1 ? 1 : 0);
		// 2 totem, 3 totem text (the HUD), 4 start lights, 5 nickname box, 6 loader with the pin
		sc_totem_bestlap totem = Totem(sm.ui[2], toolz, vernici.vernici, new Vector3(-8.9f, 1, 0));
		// Mainframe paints the player's car with vernici[0] and the bot with vernici[1], and links
		// totem.mainframe back to the mainframe it returns.
		sc_mainframe_best_lap_dob mf = Mainframe(toolz, sm.gameObject, totem, sm.ui[3], vernici.vernici);
		sm.mainframe = mf.gameObject;
		totem.semaforo = Semaforo(sm.ui[4]);
		// CampoTesto renames ui[5] and hangs the typed-text field on it, pointed at ztools.
		CampoTesto(sm.ui[5], "casellaNickname", toolz);
		sm.ui[6].name = "loader";
		// The pin sits at z -1, in front of the loader panel it hangs under.
		sm.pinVedo = Sagoma("pinVedo", new Vector3(3, 0, -1), new Vector3(0.3f, 0.3f, 0.1f), sm.ui[6]);
		sm.pinVedo.AddComponent<sc_visible_or_not>();
		sc_world_to_celegui etichetta = Scritta2d("etichettaPin", Vector3.zero, sm.ui[6], "YOU").gameObject.AddComponent<sc_world_to_celegui>();
		// The "YOU" label gets the pin's transform to follow.
		etichetta.pinNickname = sm.pinVedo.transform;
		// the race table beside the track
		GameObject scritta = Sagoma("scritta", Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
		scritta.AddComponent<TextMesh>();
		// The text prefab is registered with the engine and kept in tab.scritta; the table's six
		// slots match the totem's maxPlayer of 6.
		Motore.Prefab(scritta);
		sc_tabellone tab = Oggetto("tabellone", new Vector3(-20, 10, 5)).AddComponent<sc_tabellone>();
		tab.scritta = scritta;
		tab.scritte = new GameObject[6];
		tab.titolo = Scritta("titolo", Vector3.zero, tab.transform, "Laps - Total - Last - Best").transform;
		tab.interlinea = 1;
		tab.daiAggiorna = true;
		// the speed rays, shown for a while on more speed
		GameObject fx = Oggetto("speedFx", new Vector3(0, 0, 2));
		fx.AddComponent<sc_more_speed>().rays = Sagoma("rays", new Vector3(0, 0, 0), new Vector3(8, 5, 0.1f), fx.transform);
	}

	/// <summary>best_lap_dob: the screen set of the quiz game; the race (1000) runs on quiz boosts.</summary>
	static void BestLapDob()
	{
		sc_tools toolz = Strumenti();
		sc_state_machine_best_lap_dob sm = Oggetto("_main_state_machine", Vector3.zero).AddComponent<sc_state_machine_best_lap_dob>();
		sm.gameObject.AddComponent<AudioSource>();
		// 1 nickname, 2 quiz, 3 HUD, 4 totem, 10 chart, 13 photo message, 17 nickname shown, 21 help field
		sm.ui = SchermateConClassifica(31, toolz, 1, 21);
		// The parent of ui[0] is the "_GUI" that SchermateConClassifica created, which Totem later
		// finds by name.
		sm._GUI = sm.ui[0].parent;
		sm.ztools = toolz.gameObject;
		sm.versionManager = GameObject.Find("versionManager");
		sm.cameraMain = Camera.main;
		sm.cameraPosizioni = PosizioniCamera();
		sm.ui[2].name = "quiz";
		// Two paints are enough, since Mainframe reads only indexes 0 and 1; the same array goes
		// to the totem.
		Material[] vernici = { Materiale("rosso"), Materiale("blu") };
		sc_mainframe_best_lap_dob mf = Mainframe(toolz, sm.gameObject, Totem(sm.ui[4], toolz, vernici, new Vector3(-8.9f, -9.2f, 0)), sm.ui[3], vernici);
		sm.mainframe = mf.gameObject;
		// isQUIZ is set only after Mainframe has finished wiring the race.
		mf.isQUIZ = true;
		sc_quiz_manager quiz = mf.gameObject.AddComponent<sc_quiz_manager>();
		mf.gameObject.AddComponent<AudioSource>();
		quiz.domandaMesh = Scritta2d("domanda", new Vector3(0, 1, 0), sm.ui[2]).gameObject;
		quiz.tempoRimastoMesh = Scritta2d("tempoRimasto", new Vector3(0, -1, 0), sm.ui[2]).gameObject;
		quiz.giustoSound = Suono("giusto");
		quiz.sbagliatoSound = Suono("sbagliato");
		quiz.tempoMaxRisposta = 10;
		quiz.parametroSpinta = 1;
	}

	/// <summary>
	/// The race controller on the panel: the strip prefab (texts, flash, photo, sound), the starting grid (6 slots behind
	/// the line), the message board (at bacheca from the panel, in the GUI) and the photo materials.
	/// </summary>
	static sc_totem_bestlap Totem(Transform pannello, sc_tools toolz, Material[] vernici, Vector3 bacheca)
	{
		GameObject listone = Sagoma("listone", Vector3.zero, new Vector3(7, 0.8f, 0.1f));
		sc_manager_listoni_bestlap l = listone.AddComponent<sc_manager_listoni_bestlap>();
		listone.AddComponent<AudioSource>();
		l.nicknameMesh = Scritta2d("nick", new Vector3(-2, 0, 0), listone.transform).gameObject;
		l.giriMesh = Scritta2d("giri", new Vector3(0, 0, 0), listone.transform).gameObject;
		l.lastlapMesh = Scritta2d("lastlap", new Vector3(1, 0, 0), listone.transform).gameObject;
		l.bestlapMesh = Scritta2d("bestlap", new Vector3(2, 0, 0), listone.transform).gameObject;
		l.totalTimeLapsMesh = Scritta2d("totale", new Vector3(3, 0, 0), listone.transform).gameObject;
		l.listoFlash = Sagoma("flash", Vector3.zero, new Vector3(7, 0.8f, 0.1f), listone.transform);
		// The flash strip starts inactive.
		l.listoFlash.SetActive(false);
		l.FB_foto = Sagoma("foto", new Vector3(-3, 0, 0), new Vector3(0.7f, 0.7f, 0.1f), listone.transform);
		// The strip becomes a prefab only after its texts, flash and photo are attached under it.
		Motore.Prefab(listone);
		pannello.name = "totem";
		sc_totem_bestlap totem = pannello.gameObject.AddComponent<sc_totem_bestlap>();
		pannello.gameObject.AddComponent<AudioSource>();
		totem.maxPlayer = 6;
		totem.chartListonePrefab = listone;
		totem.interlineaListoni = 1;
		totem.grigliaDiPartenza = Oggetto("griglia", new Vector3(-4, 0, 0));
		// Slots posto_1 to posto_6 step back 3 along x and alternate z between 0 and 2, local to
		// the grid at (-4,0,0): i=0 gives (0,0,0), i=1 gives (-3,0,2), i=5 gives (-15,0,2).
		for (int i = 0; i < 6; i++) Oggetto("posto_" + (i + 1), new Vector3(-3 * i, 0, i % 2 * 2), totem.grigliaDiPartenza.transform);
		totem.messageBoard = Scritta2d("messageBoard", bacheca, pannello).gameObject;
		// Six photo materials, one per maxPlayer slot.
		totem.matFB_Foto = new Material[6];
		for (int i = 0; i < 6; i++) totem.matFB_Foto[i] = Materiale("fb_" + i);
		totem.vernici = vernici;
		totem.ztools = toolz.gameObject;
		totem.cameraM = Camera.main;
		totem._GUI = GameObject.Find("_GUI");
		return totem;
	}

	/// <summary>A car prefab (the player's or a bot): runs the track, keeps its record, photo and network view.</summary>
	static GameObject Macchina(string nome, bool bot, Material vernice, GameObject pista)
	{
		GameObject g = Sagoma(nome, Vector3.zero, new Vector3(2, 1, 4));
		// This replaces the blank material Sagoma created with the given paint.
		g.GetComponent<Renderer>().sharedMaterial = vernice;
		g.tag = "cars";
		sc_car car = g.AddComponent<sc_car>();
		car.bot = bot;
		car.SplineRoot = pista;
		g.AddComponent<sc_car_broadcast>();
		g.AddComponent<sc_FB_texture>().FB_foto = new Texture { name = "blank" };
		g.AddComponent<OnAwakePhysicsSettings>();
		// The car is returned as the registered prefab, the object Motore.Prefab gives back.
		return Motore.Prefab(g);
	}

	/// <summary>
	/// The race: a 200 m closed track, the prefabs (car, bot, central time, Photon connector), the starting places,
	/// the HUD under its panel with the throttle button (held on it, seen by the GUI camera), 5 laps after 10 s of practice.
	/// </summary>
	static sc_mainframe_best_lap_dob Mainframe(sc_tools toolz, GameObject stateMachine, sc_totem_bestlap totem, Transform hud, Material[] vernici)
	{
		GameObject pista = Oggetto("splineRoot", Vector3.zero);
		// The corners form a 60 by 40 rectangle, so a lap measures 2 × (60 + 40) = 200.
		Vector3[] punti = { new Vector3(0, 0, 0), new Vector3(60, 0, 0), new Vector3(60, 0, 40), new Vector3(0, 0, 40) };
		// Points punto_0 to punto_3 are children of splineRoot in corner order; both car prefabs
		// take splineRoot as SplineRoot.
		for (int i = 0; i < punti.Length; i++) Oggetto("punto_" + i, punti[i], pista.transform);
		GameObject tempo = Oggetto("centralTime", Vector3.zero);
		tempo.AddComponent<PhotonView>();
		GameObject connettore = Oggetto("connector", Vector3.zero);
		connettore.AddComponent<sc_ConnectAndJoinRandom>();
		sc_mainframe_best_lap_dob mf = Oggetto("mainframe", Vector3.zero).AddComponent<sc_mainframe_best_lap_dob>();
		mf.gameObject.AddComponent<PhotonView>();
		mf.carPrefab = Macchina("car", false, vernici[0], pista);
		mf.botPrefab = Macchina("bot", true, vernici[1], pista);
		mf.centralTimePrefab = Motore.Prefab(tempo);
		mf.PhotonConnectPrefab = Motore.Prefab(connettore);
		mf.splineRoot = pista;
		mf.postoInizialePlayer = Oggetto("postoInizialePlayer", new Vector3(-6, 0, 0)).transform;
		// The bot starts 2 units along z beside the player, both at x -6.
		mf.postoInizialeBot = Oggetto("postoInizialeBot", new Vector3(-6, 0, 2)).transform;
		hud.name = "hud";
		string[] nomi = { "tachimetroSpeed", "tachimetroPower", "bestLapMesh", "currentLapMesh", "lastLapMesh", "kmTotaliMesh", "nicknameMesh", "masterMesh" };
		GameObject[] testi = new GameObject[nomi.Length];
		// Lines go down 0.4 per text from y -0.5: i=0 gives -0.5, i=7 gives -3.3.
		for (int i = 0; i < nomi.Length; i++) testi[i] = Scritta2d(nomi[i], new Vector3(-3, -0.5f - i * 0.4f, 0), hud).gameObject;
		// These assignments follow the order of nomi, so the two lists must change together.
		mf.tachimetroSpeed = testi[0]; mf.tachimetroPower = testi[1]; mf.bestLapMesh = testi[2]; mf.currentLapMesh = testi[3];
		mf.lastLapMesh = testi[4]; mf.kmTotaliMesh = testi[5]; mf.nicknameMesh = testi[6]; mf.masterMesh = testi[7];
		// Bottone gives the throttle a BoxCollider; it sits at z -1, in front of the hud panel.
		mf.throttle = Bottone("throttle", new Vector3(-3, -8, -1), new Vector3(1.5f, 1.5f, 0.1f), hud);
		// The button is given the GUI camera, not the main one.
		mf.throttle.AddComponent<sc_button_accelleratore>().cam = toolz.cameraGui;
		mf.powerMax = 300;
		mf.speedAcceleratore = 10;
		mf.refreshInterval = 0.5f;
		mf.numeroMaxBot = 3;
		mf.giriGara = 5;
		mf.tempoQualifiche = 10;
		mf.ztools = toolz.gameObject;
		mf.stateMachine = stateMachine;
		mf.totem = totem.gameObject;
		// The link runs both ways: the mainframe holds the totem and the totem holds the
		// mainframe.
		totem.mainframe = mf.gameObject;
		return mf;
	}

	/// <summary>The start lights: five reds, five greens, the horns and their own camera.</summary>
	static GameObject Semaforo(Transform pannello)
	{
		pannello.name = "semaforo";
		sc_semaforo s = pannello.gameObject.AddComponent<sc_semaforo>();
		pannello.gameObject.AddComponent<AudioSource>();
		s.rossi = new GameObject[5];
		s.verdi = new GameObject[5];
		// One shared material per state; the lamps switch by being given these.
		s.rossoSpento = Materiale("rosso_spento"); s.rossoAcceso = Materiale("rosso_acceso");
		s.verdeSpento = Materiale("verde_spento"); s.verdeAcceso = Materiale("verde_acceso");
		for (int i = 0; i < 5; i++)
		{
			// Five lamps per row at x -2 to 2, reds at y -0.8 and greens at y -1.6, at z -0.5 in
			// front of the panel.
			s.rossi[i] = Sagoma("rosso_" + i, new Vector3(-2 + i, -0.8f, -0.5f), new Vector3(0.6f, 0.6f, 0.1f), pannello);
			// All lamps start on the off materials.
			s.rossi[i].GetComponent<Renderer>().sharedMaterial = s.rossoSpento;
			s.verdi[i] = Sagoma("verde_" + i, new Vector3(-2 + i, -1.6f, -0.5f), new Vector3(0.6f, 0.6f, 0.1f), pannello);
			s.verdi[i].GetComponent<Renderer>().sharedMaterial = s.verdeSpento;
		}
		s.horn1 = Suono("horn1");
		s.horn2 = Suono("horn2");
		// Timings in seconds for the red sequence, the gap before the greens, the green sequence
		// and the hiding of the lights.
		s.tempoTraRossi = 1.2f;
		s.tempoTraRossiEVerdi = 0.7f;
		s.tempoTraVerdi = 0.2f;
		s.tempoSemaforoSparisce = 2;
		s.cameraSemaforo = Telecamera("cameraSemaforo", Vector3.zero, 40).gameObject;
		// The parent is set before localPosition, so (0,0,-10) is measured from the panel and not
		// from the world origin.
		s.cameraSemaforo.transform.parent = pannello;
		s.cameraSemaforo.transform.localPosition = new Vector3(0, 0, -10);
		return pannello.gameObject;
	}
}
