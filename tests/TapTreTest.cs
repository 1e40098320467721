/*
 * Plays the TapTre scenes through typed commands and reads the results back from the state
 * machine, the tools object and named scene objects. Most tests enter a nickname, then drive the
 * main state machine by sending ButtonClick with a state number. They compare the active ui panels
 * as a string of indexes. The first tests walk the game from nickname entry to quitting. The later
 * ones check ball motion, chart rows, screen anchors, Escape handling and when a record gets a
 * photo.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>TapTre (scenes taptrebis and taptre), played from the start, then their rules.</summary>
public class TapTreTest
{
	/// <summary>
	/// Looked up again on each access, so after Carica loads a scene it points at the new state
	/// machine.
	/// </summary>
	static sc_state_machine_taptrebis Sm { get { return Gioco.Di<sc_state_machine_taptrebis>("_main_state_machine"); } }
	static sc_tools Tools { get { return Gioco.Di<sc_tools>("ztools"); } }
	static string Vai(int stato) { return "send _main_state_machine ButtonClick " + stato; }

	/// <summary>The indexes of the ui panels shown now.</summary>
	static string Schermo()
	{
		// Panels inactive in the hierarchy map to null and are dropped: with panels 1 and 4 shown
		// the result is "1 4", and with none shown it is an empty string.
		return string.Join(" ", Sm.ui.Select((u, i) => u.gameObject.activeInHierarchy ? i.ToString() : null).Where(s => s != null));
	}

	/// <summary>
	/// GameObject.Find with a slash path reaches a child under the row, for example
	/// ruler_3/pru/p_punti.
	/// </summary>
	static GameObject Riga(int n, string parte) { return GameObject.Find("ruler_" + n + "/" + parte); }

	[Fact]
	public void PalleNumerateScivolanoVersoMeteNellArea()
	{
		Gioco.Carica("taptrebis");
		Gioco.Fai("frames 3");
		// Before state 1000 the first ball is inactive; after it, the four balls carry the labels
		// 1 to 4.
		Assert.False(Gioco.Trova("ball_1").activeSelf);
		Gioco.Fai(Vai(1000));
		sc_core_taptre core = Gioco.Di<sc_core_taptre>("core");
		Transform[] palle = Enumerable.Range(1, 4).Select(i => Gioco.Trova("ball_" + i).transform).ToArray();
		for (int i = 0; i < 4; i++) Assert.Equal((i + 1).ToString(), palle[i].GetComponentsInChildren<TextMesh>()[0].text);
		Vector3 dl = Tools.downLeft.position, ur = Tools.upRight.position;
		// round 0 glides from the spawn point; rounds 1 and 2 stay inside the area; round 1's steps are measured
		int giro = 0;
		var passi = new List<float>();
		Vector3 prima = palle[0].position;
		// A round starts each time core.stato reads 100. The loop stops after three rounds or 600
		// frames, and the count check after the loop fails if 600 frames were not enough.
		for (int f = 0; f < 600 && giro < 3; f++)
		{
			Gioco.Fai("frames 1");
			if (core.stato == 100) giro++;
			else if (giro == 1 && core.avanzamento > 0) passi.Add((palle[0].position - prima).magnitude);
			prima = palle[0].position;
			if (giro == 0) continue;
			foreach (Transform p in palle)
			{
				// Every ball must stay 0.5 inside the area's corners, with 1e-3 of slack for float
				// error, and on the z = 0 plane.
				Assert.InRange(p.position.x, dl.x + 0.5f - 1e-3f, ur.x - 0.5f + 1e-3f);
				Assert.InRange(p.position.y, dl.y + 0.5f - 1e-3f, ur.y - 0.5f + 1e-3f);
				Assert.Equal(0, p.position.z);
			}
		}
		Assert.Equal(3, giro);
		// eases in and out: slow at both ends of a round, fastest in the middle
		Assert.True(passi.Max() > 0);
		Assert.True(passi.First() < passi.Max() / 3 && passi.Last() < passi.Max() / 3);
	}

	[Fact]
	public void SchermateDallaSceltaDelNickAllUscita()
	{
		Gioco.Carica("taptrebis");
		Gioco.Fai("frames 2");
		Assert.Equal("1 4", Schermo());
		// The typed \n acts as Enter: after it, the nickname panels 1 and 4 give way to menu panel
		// 0.
		Gioco.Fai("type Ann\\n", "frames 2");
		Assert.Equal("0", Schermo());
		// settings: the nickname, music and sfx switches, the menus' camera
		Gioco.Fai(Vai(200));
		Assert.Equal("11 15 17 18", Schermo());
		Assert.Equal("Ann", Gioco.Di<tk2dTextMesh>("ui_17").text);
		Assert.Equal(new Vector3(0, 0, -12), Camera.main.transform.position);
		Assert.Equal(50, Camera.main.fieldOfView);
		// 220 and 230 toggle music and sound effects; after them the state machine is back at 210.
		Gioco.Fai(Vai(220), Vai(230));
		Assert.True(AudioListener.pause);
		Assert.False(Tools.sfxOn);
		Assert.Equal(210, Sm.stato);
		// Each pair is a state sent and the panels expected two frames later. 2000 (panel 20) is
		// the pause, and it is sent before both 1200 and 1400.
		var schermate = new[] { (300, "11 16 18"), (400, "5 18"), (600, "18 21"), (700, "10 11 18"), (800, "18"), (1000, ""),
			(2000, "20"), (1200, "1 2 3 4 5 6 19"), (2000, "20"), (1400, "1 2 3 4 5 6 19"), (1600, "0") };
		Transform palla = Gioco.Trova("ball_1").transform;
		foreach (var (stato, atteso) in schermate)
		{
			Vector3 prima = palla.position;
			Gioco.Fai(Vai(stato), "frames 2");
			Assert.Equal(atteso, Schermo());
			// paused, the balls stand still; resumed or restarted, they glide on
			if (stato == 2000) { prima = palla.position; Gioco.Fai("frames 20"); Assert.Equal(prima, palla.position); }
			// Compared with the position before the command, the ball must have moved in the two
			// frames after resuming or restarting.
			if (stato == 1200 || stato == 1400) Assert.NotEqual(prima, palla.position);
		}
		// After 1600 the menu is back, the ball is hidden and the camera sits at the game preset
		// (0, 0, -10).
		Assert.False(palla.gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
		// game over: the score line, and the points into the chart
		Gioco.Fai("set core punti 42", Vai(4950));
		Assert.Equal("7 18", Schermo());
		Assert.Equal("Ann Score : 42", Gioco.Di<TextMesh>("comunicazione_score").text);
		Assert.Equal(42, Gioco.Di<sc_state_machine>("_state_machine").classificaPunti[0]);
		// the camera glides from the menus' preset to the game's in 2 s
		Gioco.Fai("send _main_state_machine PlaceCameraMuovendo 0 0.5", "frames 49");
		Assert.Equal(-11, Camera.main.transform.position.z, 3);
		Assert.Equal(55, Camera.main.fieldOfView, 3);
		Gioco.Fai("frames 60");
		Assert.Equal(-10, Camera.main.transform.position.z, 3);
		Assert.Equal(60, Camera.main.fieldOfView, 3);
		Gioco.Fai(Vai(8000));
		Assert.True(Application.uscita);
	}

	[Fact]
	public void TaptreMenuEClassificaDaiBottoni()
	{
		Gioco.Carica("taptre");
		Gioco.Fai("frames 2");
		Transform[] ui = Gioco.Di<sc_state_machine_taptre>("_state_machine_taptre").ui;
		// At first only the first two panels are active. The chart button hides them and shows
		// panel 2 at the upRight anchor, and the menu button restores the first layout.
		Assert.Equal(new[] { true, true, false }, ui.Select(u => u.gameObject.activeSelf));
		Assert.Equal(Tools.center.position, ui[0].position);
		Gioco.Fai("send bottone_classifica ButtonCommand");
		Assert.Equal(new[] { false, false, true }, ui.Select(u => u.gameObject.activeSelf));
		Assert.Equal(Tools.upRight.position, ui[2].position);
		Assert.True(Gioco.Di<Renderer>("classifica").isVisible);
		Gioco.Fai("send bottone_menu ButtonCommand");
		Assert.Equal(new[] { true, true, false }, ui.Select(u => u.gameObject.activeSelf));
	}

	[Fact]
	public void LeAncoreIncornicianoLaVistaDellaCameraGui()
	{
		Gioco.Carica("taptre");
		Camera gui = Gioco.Di<Camera>("cameraGui");
		Transform[] ancore = { Tools.center, Tools.centerUp, Tools.centerDown, Tools.upLeft, Tools.upRight, Tools.downLeft, Tools.downRight };
		// Expected screen points of the seven anchors on a 1280 × 720 view: the center (640, 360),
		// the middles of the top and bottom edges, and the four corners, each checked to 2
		// decimals.
		float[] x = { 640, 640, 640, 0, 1280, 0, 1280 }, y = { 360, 720, 0, 720, 720, 0, 0 };
		for (int i = 0; i < ancore.Length; i++)
		{
			Vector3 s = gui.WorldToScreenPoint(ancore[i].position);
			Assert.Equal(x[i], s.x, 2);
			Assert.Equal(y[i], s.y, 2);
		}
	}

	[Fact]
	public void TabelloneRigheOrdinateEUnTocco()
	{
		Gioco.Carica("taptrebis");
		// State 700 shows the chart. Its ten rows start empty: numbered 1. to 10., each at 0
		// points, with photo materials foto_0 to foto_9.
		Gioco.Fai("type Ann\\n", Vai(700));
		Bounds pannello = Gioco.Di<Renderer>("tabellone_pannello").bounds;
		for (int n = 1; n <= 10; n++)
		{
			Assert.Equal(n + ".", Riga(n, "pru/p_posizione").GetComponent<TextMesh>().text);
			Assert.Equal("* 0", Riga(n, "pru/p_punti").GetComponent<TextMesh>().text);
			Assert.Equal("foto_" + (n - 1), Riga(n, "zin_photo/Photo").GetComponent<Renderer>().sharedMaterial.name);
			Assert.InRange(Gioco.Trova("ruler_" + n).transform.position.y, pannello.min.y, pannello.max.y);
			// Each row lies inside the panel's vertical bounds and lower than the row before it.
			if (n > 1) Assert.True(Gioco.Trova("ruler_" + n).transform.position.y < Gioco.Trova("ruler_" + (n - 1)).transform.position.y);
		}
		// Touching row 7 after row 3 must leave only row 7 pressed, so a new touch also releases
		// the old row; a touch on an empty point releases them all.
		foreach (int toccata in new[] { 3, 7 })
		{
			Gioco.Fai("touch ruler_" + toccata);
			for (int n = 1; n <= 10; n++) Assert.Equal(n == toccata, Gioco.Di<sc_button_pressed>("ruler_" + n).pressed);
		}
		Gioco.Fai("touch 5 5");
		Assert.DoesNotContain(Enumerable.Range(1, 10), n => Gioco.Di<sc_button_pressed>("ruler_" + n).pressed);
	}

	[Fact]
	public void NicknameVuotoRifiutatoEBackspaceCorregge()
	{
		Gioco.Carica("taptrebis");
		// An empty name is refused: the state stays 60 and the entry panels stay up.
		Gioco.Fai("frames 2", "type \\n", "frames 2");
		Assert.Equal(60, Sm.stato);
		Assert.Equal("1 4", Schermo());
		// \b works as backspace, so "Bx", then \b, then "o" gives "Bo", which is stored in the
		// tools and shown on ui_4.
		Gioco.Fai("type Bx\\bo\\n", "frames 2");
		Assert.Equal("Bo", Tools.nickname);
		Assert.Equal("Bo", Gioco.Di<tk2dTextMesh>("ui_4").text);
		Assert.Equal("0", Schermo());
	}

	[Fact]
	public void EscTornaAlMenuPausaOppureEsce()
	{
		// Escape from the settings, credits, chart and other menu states returns to menu panel 0;
		// from play (1000) or pause (2000) it shows pause panel 20. Each case reloads the scene.
		foreach (var (stato, atteso) in new[] { (200, "0"), (300, "0"), (400, "0"), (600, "0"), (700, "0"), (1000, "20"), (2000, "20") })
		{
			Gioco.Carica("taptrebis");
			Gioco.Fai("type Ann\\n", Vai(stato), "frames 2", "key escape", "frames 2");
			Assert.Equal(atteso, Schermo());
		}
		// from the nickname entry and from the menu, Escape quits
		foreach (string nick in new[] { "frames 2", "type Ann\\n" })
		{
			Gioco.Carica("taptrebis");
			Gioco.Fai(nick, "frames 2", "key escape", "frames 1");
			Assert.True(Application.uscita);
		}
	}

	[Fact]
	public void RecordConFotoSoloConCameraEInTopTen()
	{
		Gioco.Carica("taptrebis");
		Gioco.Fai("type Ann\\n");
		tk2dTextMesh record = Gioco.Di<tk2dTextMesh>("ui_13");
		// 0 points: out of the top ten
		Gioco.Fai(Vai(4950), Vai(5000), "frames 2");
		// With 0 points the score is out of the top ten, so there is no photo; 30 points then
		// earns one.
		Assert.Equal("senza foto", record.text);
		Assert.Equal("7 8 12 18", Schermo());
		Gioco.Fai("set core punti 30", Vai(4950), Vai(5000), "frames 2");
		Assert.Equal("CON foto", record.text);
		// camera off: no photo; 30 moves down a row with its photo
		Gioco.Fai("set ztools camReady false", "set core punti 50", Vai(4950), Vai(5000), "frames 2");
		Assert.Equal("senza foto", record.text);
		Gioco.Fai("key escape", "frames 1");
		Assert.Equal("10 11 18", Schermo());
		Assert.Equal(new[] { "* 50", "* 30", "* 0" }, Enumerable.Range(1, 3).Select(n => Riga(n, "pru/p_punti").GetComponent<TextMesh>().text));
		Assert.NotNull(Riga(2, "zin_photo/Photo").GetComponent<Renderer>().sharedMaterial.mainTexture);
		Assert.Null(Riga(3, "zin_photo/Photo").GetComponent<Renderer>().sharedMaterial.mainTexture);
	}
}
