// The scenes, built in code as the editor would have saved them: objects, names, tags, components, prefabs and
// inspector values. Art is a blank placeholder: materials, textures, audio clips, animation clips with a length.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scene
{
	public static readonly Dictionary<string, Action> scene = new Dictionary<string, Action>
	{
		{ "taptre", Taptre }, { "taptrebis", Taptrebis }, { "best_lap", BestLap }, { "best_lap_dob", BestLapDob },
		{ "zombie_beat", ZombieBeat }, { "pierrot", Pierrot }
	};

	/// <summary>Empties the engine, builds the scene and wakes it.</summary>
	public static void Carica(string nome)
	{
		Motore.Nuova();
		scene[nome]();
		Motore.Avvia();
	}

	public static Material Materiale(string nome) { return new Material { name = nome }; }
	public static AudioClip Suono(string nome) { return new AudioClip { name = nome }; }

	public static GameObject Oggetto(string nome, Vector3 posizione, Transform padre = null)
	{
		GameObject g = new GameObject(nome);
		g.transform.parent = padre;
		g.transform.localPosition = posizione;
		return g;
	}

	/// <summary>A visible object: a renderer with a blank material, as large as its scale.</summary>
	public static GameObject Sagoma(string nome, Vector3 posizione, Vector3 scala, Transform padre = null)
	{
		GameObject g = Oggetto(nome, posizione, padre);
		g.transform.localScale = scala;
		g.AddComponent<Renderer>().sharedMaterial = Materiale(nome);
		return g;
	}

	/// <summary>A visible object that rays hit.</summary>
	public static GameObject Bottone(string nome, Vector3 posizione, Vector3 scala, Transform padre = null)
	{
		GameObject g = Sagoma(nome, posizione, scala, padre);
		g.AddComponent<BoxCollider>();
		return g;
	}

	public static TextMesh Scritta(string nome, Vector3 posizione, Transform padre, string testo = "")
	{
		TextMesh t = Oggetto(nome, posizione, padre).AddComponent<TextMesh>();
		t.text = testo;
		return t;
	}

	public static tk2dTextMesh Scritta2d(string nome, Vector3 posizione, Transform padre, string testo = "")
	{
		tk2dTextMesh t = Oggetto(nome, posizione, padre).AddComponent<tk2dTextMesh>();
		t.text = testo;
		return t;
	}

	public static Camera Telecamera(string nome, Vector3 posizione, float fov)
	{
		Camera c = Oggetto(nome, posizione).AddComponent<Camera>();
		c.fieldOfView = fov;
		return c;
	}

	/// <summary>
	/// What every state machine runs on: "Main Camera" (tagged MainCamera, at (0,0,-10) looking at the world round
	/// the origin), the orthographic GUI camera "cameraGui" far off at x 1000, "ztools" with its anchors and noPos, and the
	/// version manager.
	/// </summary>
	public static sc_tools Strumenti()
	{
		Telecamera("Main Camera", new Vector3(0, 0, -10), 60).gameObject.tag = "MainCamera";
		Camera gui = Telecamera("cameraGui", new Vector3(1000, 0, -10), 60);
		gui.orthographic = true;
		sc_tools toolz = Oggetto("ztools", Vector3.zero).AddComponent<sc_tools>();
		toolz.cameraGui = gui;
		toolz.center = Oggetto("center", Vector3.zero, toolz.transform).transform;
		toolz.centerUp = Oggetto("centerUp", Vector3.zero, toolz.transform).transform;
		toolz.centerDown = Oggetto("centerDown", Vector3.zero, toolz.transform).transform;
		toolz.upLeft = Oggetto("upLeft", Vector3.zero, toolz.transform).transform;
		toolz.upRight = Oggetto("upRight", Vector3.zero, toolz.transform).transform;
		toolz.downLeft = Oggetto("downLeft", Vector3.zero, toolz.transform).transform;
		toolz.downRight = Oggetto("downRight", Vector3.zero, toolz.transform).transform;
		toolz.noPos = Oggetto("noPos", Vector3.zero, toolz.transform).transform;
		Oggetto("versionManager", Vector3.zero).AddComponent<sc_version_manager>();
		return toolz;
	}

	/// <summary>The camera presets: 0 the game's view, 1 the menus' view; both look at the origin. Disabled cameras.</summary>
	public static Camera[] PosizioniCamera()
	{
		Camera gioco = Telecamera("cam_gioco", new Vector3(0, 0, -10), 60), menu = Telecamera("cam_menu", new Vector3(0, 0, -12), 50);
		gioco.enabled = menu.enabled = false;
		return new[] { gioco, menu };
	}

	/// <summary>"_state_machine": the top-ten chart (points and a blank photo a row), which sc_tools and the chart board read.</summary>
	public static sc_state_machine Classifica()
	{
		sc_state_machine chart = Oggetto("_state_machine", Vector3.zero).AddComponent<sc_state_machine>();
		chart.classificaPunti = new int[10];
		chart.materialScore = new Material[10];
		for (int i = 0; i < 10; i++) chart.materialScore[i] = Materiale("foto_" + i);
		return chart;
	}

	/// <summary>The chart board: rows "ruler_N" (pru/p_posizione, pru/p_punti, zin_photo/Photo) down its panel, in the world's view.</summary>
	public static GameObject Tabellone(string nome, int righe, Transform padre)
	{
		GameObject riga = Bottone("ruler", Vector3.zero, new Vector3(5, 0.5f, 0.1f));
		riga.AddComponent<sc_button_pressed>();
		Transform pru = Oggetto("pru", Vector3.zero, riga.transform).transform;
		Scritta("p_posizione", new Vector3(-2, 0, 0), pru);
		Scritta("p_punti", new Vector3(1, 0, 0), pru);
		Sagoma("Photo", new Vector3(2, 0, 0), new Vector3(0.4f, 0.4f, 0.1f), Oggetto("zin_photo", Vector3.zero, riga.transform).transform);
		Motore.Prefab(riga);
		GameObject board = Sagoma(nome, Vector3.zero, new Vector3(6, 6, 0.1f), padre);
		sc_chart_manager_taptre chart = board.AddComponent<sc_chart_manager_taptre>();
		chart.stateMachine = GameObject.Find("_state_machine");
		chart.buttons = new GameObject[righe];
		chart.rulerScore = riga;
		chart.menuPannello = Sagoma(nome + "_pannello", Vector3.zero, new Vector3(6, 6, 0.1f), board.transform);
		return board;
	}

	/// <summary>The ui array of a screen set: blank panels "ui_N" under _GUI, in the world's view; the caller swaps in its own.</summary>
	public static Transform[] Schermate(int quanti, Transform gui)
	{
		Transform[] ui = new Transform[quanti];
		for (int i = 0; i < quanti; i++) ui[i] = Sagoma("ui_" + i, new Vector3(0, 0, 1), new Vector3(4, 3, 0.1f), gui).transform;
		return ui;
	}

	/// <summary>
	/// The screen set that TapTre, Zombie Beat and the quiz share: the chart ("_state_machine"), the panels under _GUI
	/// with the chart board at 10, the record line at 13 and the nickname shown at 17, and nickname fields at campi.
	/// </summary>
	public static Transform[] SchermateConClassifica(int quanti, sc_tools toolz, params int[] campi)
	{
		Classifica();
		Transform gui = Oggetto("_GUI", Vector3.zero).transform;
		Transform[] ui = Schermate(quanti, gui);
		GameObject.Destroy(ui[10].gameObject);
		ui[10] = Tabellone("tabellone", 10, gui).transform;
		ui[13].gameObject.AddComponent<tk2dTextMesh>();
		ui[17].gameObject.AddComponent<tk2dTextMesh>();
		ui[17].gameObject.AddComponent<sc_nickname_insert>();
		foreach (int i in campi) CampoTesto(ui[i], ui[i].name, toolz);
		return ui;
	}

	/// <summary>A panel that takes typed text (sc_input_field_manager) in its own tk2dTextMesh.</summary>
	public static void CampoTesto(Transform pannello, string nome, sc_tools toolz)
	{
		pannello.name = nome;
		pannello.gameObject.AddComponent<tk2dTextMesh>();
		pannello.gameObject.AddComponent<sc_input_field_manager>().ztools = toolz.gameObject;
	}
}
