/*
 * Drives the Best Lap scenes end to end: each test loads a scene with Gioco.Carica, feeds
 * Gioco.Fai command strings that step frames, type, press or hold input, set fields and send
 * messages, and then checks the fields and on-screen texts of the race scripts. The static helpers
 * re-fetch their objects by name on every access, so after a restart replaces the car they still
 * reach the live one. Offline and Quiz bring a scene from its nickname prompt into a race, so most
 * tests begin mid-race, while the screen tests walk the states themselves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Best Lap: the race, its screens, the quiz, standings, table, lights and helpers.</summary>
public class BestLapTest
{
	/// <summary>
	/// The race controller on the object "mainframe"; its car field is the player's car and bot
	/// holds the bots spawned so far.
	/// </summary>
	static sc_mainframe_best_lap_dob Mf { get { return Gioco.Di<sc_mainframe_best_lap_dob>("mainframe"); } }
	static sc_car Auto { get { return Mf.car.GetComponent<sc_car>(); } }
	static sc_totem_bestlap Totem { get { return Gioco.Di<sc_totem_bestlap>("totem"); } }
	/// <summary>
	/// Text of the tk2dTextMesh on the object with this name, as shown on the HUD or the boards.
	/// </summary>
	static string T(string nome) { return Gioco.Di<tk2dTextMesh>(nome).text; }
	/// <summary>
	/// Rounds to two decimals the way the boards are compared: 4.256 becomes 425.6, rounds to 426
	/// and gives "4.26", while 5.5 gives "5.5" with no trailing zero.
	/// </summary>
	static string Tempo(double t) { return (Mathf.Round((float)(t * 100)) / 100).ToString(); }
	/// <summary>
	/// The lights are read by material name, such as "rosso_acceso" or "verde_spento".
	/// </summary>
	static string Luce(GameObject g) { return g.GetComponent<Renderer>().sharedMaterial.name; }
	/// <summary>
	/// FindGameObjectsWithTag returns only objects active in the hierarchy, so cars that are
	/// destroyed or switched off drop out of this array.
	/// </summary>
	static sc_car_broadcast[] Auto4() { return GameObject.FindGameObjectsWithTag("cars").Select(g => g.GetComponent<sc_car_broadcast>()).ToArray(); }

	/// <summary>A strip's column ("nick", "giri", "lastlap", "bestlap", "totale").</summary>
	static string Striscia(int i, string colonna)
	{
		// Inactive children are included, so a column is found even while its strip or text is
		// hidden; null means the strip has no child with that name.
		foreach (tk2dTextMesh t in Totem.chartListoni[i].GetComponentsInChildren<tk2dTextMesh>(true)) if (t.name == colonna) return t.text;
		return null;
	}

	/// <summary>best_lap from the start: nickname "Ugo", then the offline race (105).</summary>
	static void Offline()
	{
		Gioco.Carica("best_lap");
		// State 105 is set directly rather than reached through a button.
		Gioco.Fai("frames 2", "type Ugo\\n", "frames 2", "set _main_state_machine stato 105");
	}

	/// <summary>best_lap_dob from the start: nickname, main menu, race (1000).</summary>
	static void Quiz()
	{
		Gioco.Carica("best_lap_dob");
		Gioco.Fai("frames 2", "type Ugo\\n", "frames 3", "send _main_state_machine ButtonClick 1000", "frames 2");
	}

	[Fact]
	public void GaraOfflineBotGasEGiri()
	{
		Offline();
		// offline there is no room to close: the HUD and the power run on
		Gioco.Fai("set mainframe hideRoom true");
		sc_mainframe_best_lap_dob mf = Mf;
		// At the start there is only the first bot; the second appears within 55 frames and all
		// four cars within another 50.
		Assert.True(mf.car != null && mf.bot[0] != null && mf.centralTime != null && mf.bot[1] == null);
		Assert.Equal("MASTER", T("masterMesh"));
		Gioco.Fai("frames 55");
		Assert.True(mf.bot[1] != null && mf.bot[2] == null);
		Gioco.Fai("frames 50");
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("cars").Length);
		// the throttle button held
		Gioco.Fai("press throttle", "frames 34");
		// Holding the throttle for 34 frames reaches 300 power, shown as "100 %"; four frames
		// after release it has fallen by 80 to 220.
		Assert.Equal(300, Auto.power);
		Assert.Equal("100 %", T("tachimetroPower"));
		Gioco.Fai("release mouse", "frames 4");
		Assert.Equal(220, Auto.power);
		// laps add up into the car's record
		sc_car_broadcast record = Mf.car.GetComponent<sc_car_broadcast>();
		double somma = 0;
		Gioco.Fai("hold space");
		// The loop stops after two laps or 400 frames; giri is refreshed from the record in the
		// increment step, so each time the record's lap count grows that lap's lastLap is added
		// once, and the sum must match totalTimeLaps to four decimals.
		for (int f = 0, giri = 0; f < 400 && giri < 2; f++, giri = record.giri)
		{
			Gioco.Fai("frames 1");
			if (record.giri > giri) somma += record.lastLap;
		}
		Assert.True(record.giri >= 2);
		Assert.Equal(somma, record.totalTimeLaps, 4);
		Gioco.Fai("release space", "frames 30");
		sc_car c = Auto;
		// Two laps of the 200 m track are at least 0.4 km, hence the kmTotali bound.
		Assert.True(c.bestLap > 0 && c.lastLap >= c.bestLap && c.kmTotali > 0.4f);
		// The HUD strings keep their leading spaces, so the expected texts copy them exactly.
		Assert.Equal("  Best Lap : " + Tempo(c.bestLap), T("bestLapMesh"));
		Assert.Equal(" Last Lap : " + Tempo(c.lastLap), T("lastLapMesh"));
		// The KM text may trail the car's kmTotali by up to 0.15 km or run ahead by 0.05.
		Assert.InRange(float.Parse(T("kmTotaliMesh").Replace(" KM", "")), c.kmTotali - 0.15f, c.kmTotali + 0.05f);
		Assert.StartsWith(" Lap : ", T("currentLapMesh"));
		Assert.True(float.Parse(T("tachimetroSpeed")) > 100);
		Assert.Equal(0, c.power);
		// bot-style power: the player's power starts each step at the lap's random power
		Gioco.Fai("set mainframe botBastardActive true");
		Assert.InRange(Auto.power, 100, 330);
	}

	[Fact]
	public void GaraOnline()
	{
		Gioco.Carica("best_lap");
		// The account is set before the states 95 and 100 so that the online path joins a room
		// instead of stopping at the login.
		FB.account = "ugo";
		Gioco.Fai("frames 2", "type Ugo\\n", "frames 2", "set _main_state_machine stato 95", "frames 3", "set _main_state_machine stato 100", "frames 2");
		sc_mainframe_best_lap_dob mf = Mf;
		Assert.Equal(PeerState.Joined, PhotonNetwork.connectionStateDetailed);
		Assert.True(PhotonNetwork.room.open && mf.car != null && mf.bot[0] != null && mf.centralTime != null);
		Assert.Equal("MASTER", T("masterMesh"));
		Assert.Equal("Free Practice", T("messageBoard"));
		// The player owns the car (owner 1), so its Rigidbody stays non-kinematic; AiutiDiGara
		// shows a car owned by player 2 turning kinematic.
		Assert.Equal(1, mf.car.GetComponent<PhotonView>().ownerId);
		Assert.False(mf.car.GetComponent<Rigidbody>().isKinematic);
		Gioco.Fai("set mainframe hideRoom true", "frames 1");
		Assert.False(PhotonNetwork.room.open);
		// a new player gets the car's record: the strips refresh, two cars, four strips off
		Assert.True(Totem.chartListoni[2].activeSelf);
		Gioco.Fai("send mainframe OnPhotonPlayerConnected", "frames 1");
		Assert.True(Totem.chartListoni[1].activeSelf && !Totem.chartListoni[2].activeSelf);
		GameObject tempo = mf.centralTime;
		Gioco.Fai("send mainframe OnMasterClientSwitched");
		// If the old clock was destroyed it compares equal to null under the stub's ==, so the
		// check holds both when the clock is replaced and when it is destroyed and created anew.
		Assert.True(mf.centralTime != null && mf.centralTime != tempo);
	}

	[Fact]
	public void SchermateBestLap()
	{
		Gioco.Carica("best_lap");
		sc_state_machine_best_lap sm = Gioco.Di<sc_state_machine_best_lap>("_main_state_machine");
		sc_tools toolz = Gioco.Di<sc_tools>("ztools");
		Gioco.Fai("frames 2");
		Assert.True(Gioco.Trova("casellaNickname").activeSelf && !sm.ui[0].gameObject.activeSelf);
		Gioco.Fai("type Ugo\\n", "frames 2");
		Assert.Equal("Ugo", toolz.nickname);
		Assert.True(sm.ui[0].gameObject.activeSelf && !sm.ui[5].gameObject.activeSelf);
		Assert.Equal(80, sm.stato);
		Gioco.Fai("set _main_state_machine stato 95", "frames 2");
		// Without a Facebook login, state 95 falls back to the main screen (80).
		Assert.False(toolz.FacebookLogged);
		Assert.Equal(80, sm.stato);
		// online without login: the race starts after 4 s
		Gioco.Fai("set _main_state_machine stato 100", "frames 190");
		Assert.Null(Mf.car);
		Gioco.Fai("frames 20");
		Assert.NotNull(Mf.car);
		Assert.True(sm.ui[2].gameObject.activeSelf && sm.ui[4].gameObject.activeSelf && !sm.ui[0].gameObject.activeSelf);
		// the camera widens from 16 degrees until the pin is seen, then stops
		Assert.InRange(sm.cameraMain.fieldOfView, 16, 17.5f);
		Gioco.Fai("frames 40");
		float fov = sm.cameraMain.fieldOfView;
		// After 40 more frames the field of view has grown to between 19 and 19.6 degrees and the
		// pin is visible; five further frames leave it unchanged.
		Assert.InRange(fov, 19, 19.6f);
		Assert.True(sm.pinVedo.GetComponent<sc_visible_or_not>().isVisible);
		Gioco.Fai("frames 5");
		Assert.Equal(fov, sm.cameraMain.fieldOfView);
		// Each pair maps a state to the camera preset it must copy: 501 uses preset 4, 502 preset
		// 2 and 503 preset 3, for both position and field of view.
		int[][] preset = { new[] { 501, 4 }, new[] { 502, 2 }, new[] { 503, 3 } };
		foreach (int[] p in preset)
		{
			Gioco.Fai("set _main_state_machine stato " + p[0], "frames 1");
			Assert.Equal(sm.cameraPosizioni[p[1]].transform.position, sm.cameraMain.transform.position);
			Assert.Equal(sm.cameraPosizioni[p[1]].fieldOfView, sm.cameraMain.fieldOfView);
		}
		// a later pass through 100 waits its own 4 s again
		Gioco.Fai("set _main_state_machine stato 100", "frames 190");
		Assert.Equal(100, sm.stato);
		Gioco.Fai("frames 20");
		// Still 100 after 190 frames and 110 after 210, so the wait restarts on each entry into
		// state 100.
		Assert.Equal(110, sm.stato);
	}

	[Fact]
	public void SchermateQuiz()
	{
		Gioco.Carica("best_lap_dob");
		sc_state_machine_best_lap_dob sm = Gioco.Di<sc_state_machine_best_lap_dob>("_main_state_machine");
		// Panels are read by their index in sm.ui: 1 is the nickname prompt, 0 the main menu, 17
		// the profile, 10 the points screen, 2 to 4 the race HUD, 20 the pause screen and 19 the
		// question.
		System.Func<int, bool> attivo = i => sm.ui[i].gameObject.activeSelf;
		Gioco.Fai("frames 2");
		Assert.True(attivo(1) && !attivo(0));
		Gioco.Fai("type Ugo\\n", "frames 3");
		Assert.True(attivo(0) && !attivo(1));
		Gioco.Fai("send _main_state_machine ButtonClick 200", "frames 1");
		Assert.Equal("Ugo", sm.ui[17].GetComponent<tk2dTextMesh>().text);
		Gioco.Fai("send _main_state_machine ButtonClick 220", "frames 1");
		// Button 220 pauses all audio through AudioListener.pause.
		Assert.True(AudioListener.pause);
		Gioco.Fai("key escape", "frames 2");
		Assert.True(attivo(0) && !attivo(17));
		Gioco.Fai("send _main_state_machine ButtonClick 700", "frames 1");
		Assert.True(attivo(10));
		Assert.Equal("* 0", Gioco.Di<TextMesh>("ruler_1/pru/p_punti").text);
		Gioco.Fai("key escape", "frames 2", "send _main_state_machine ButtonClick 1000", "frames 2");
		Assert.True(Mf.enabled && Mf.car != null && attivo(2) && attivo(3) && attivo(4) && !attivo(10));
		Gioco.Fai("key escape", "frames 1");
		Assert.True(attivo(20) && !attivo(4));
		// paused: the race and the quiz clock stand still; resumed: the question and the HUD again
		sc_quiz_manager quiz = Gioco.Di<sc_quiz_manager>("mainframe");
		float t = quiz.tempoTrascorso;
		Vector3 bot = Mf.bot[0].transform.position;
		Gioco.Fai("frames 20");
		// Unchanged quiz clock and bot position after 20 frames show that pause stops both the
		// race and the quiz.
		Assert.True(t == quiz.tempoTrascorso && bot == Mf.bot[0].transform.position);
		Gioco.Fai("key escape", "frames 2");
		Assert.True(attivo(2) && attivo(3) && attivo(4) && attivo(19) && !attivo(20) && quiz.tempoTrascorso > t);
		// restart: one race, its car and bots; quit: none
		Gioco.Fai("send _main_state_machine ButtonClick 1400", "frames 200");
		// After the restart, 200 frames are enough for the car and three bots to be back; after
		// quitting, none remain active.
		Assert.Equal(4, Auto4().Length);
		Gioco.Fai("send _main_state_machine ButtonClick 1600", "frames 1");
		Assert.Empty(Auto4());
		Gioco.Fai("send _main_state_machine ButtonClick 5000", "frames 1");
		Assert.Equal("senza foto", sm.ui[13].GetComponent<tk2dTextMesh>().text);
		Gioco.Fai("send _main_state_machine ButtonClick 8000");
		Assert.True(Application.uscita);
	}

	[Fact]
	public void QuizSpintaEDomandaNuova()
	{
		Quiz();
		sc_quiz_manager quiz = Gioco.Di<sc_quiz_manager>("mainframe");
		AudioSource audio = quiz.GetComponent<AudioSource>();
		Assert.Equal(quiz.stringaDomandaInterfaccia, T("domanda"));
		// The question text must be a line ending in "?", a blank line, then four numbered
		// answers, each on its own line.
		Assert.Matches(@"^.+\?\n\n1\. .+\n2\. .+\n3\. .+\n4\. .+\n$", T("domanda"));
		Gioco.Fai("frames 10", "type " + quiz.esattoString, "frames 1");
		Assert.Equal(300, Auto.power);
		// One frame after the right answer the push is between 9.5 and 10, and the car is at 300
		// power.
		Assert.InRange(quiz.spinta, 9.5f, 10);
		Assert.True(audio.isPlaying && audio.clip.name == "giusto");
		// Types a slot other than the right one: "2" when the right answer is "1", otherwise "1".
		Gioco.Fai("frames 20", "type " + (quiz.esattoString == "1" ? "2" : "1"), "frames 1");
		Assert.Equal("sbagliato", audio.clip.name);
		// A wrong answer restarts the quiz clock, below 0.03 one frame later, and shows a new
		// question.
		Assert.True(quiz.tempoTrascorso < 0.03f);
		Assert.Equal(quiz.stringaDomandaInterfaccia, T("domanda"));
		// the right answer falls in every shown slot
		var posti = new HashSet<string>();
		// If the right slot were drawn uniformly, the chance that any of the four is missed in 100
		// draws would be at most 4 × 0.75^100, about 1e-12.
		for (int i = 0; i < 100; i++) { quiz.AttivaDomanda(); posti.Add(quiz.esattoString); }
		Assert.Equal(new HashSet<string> { "1", "2", "3", "4" }, posti);
	}

	[Fact]
	public void ProveGrigliaGaraPodioEReset()
	{
		Offline();
		// Holding up for 450 frames drives the player through the practice laps, ahead of the
		// bots.
		Gioco.Fai("hold up", "frames 450");
		sc_totem_bestlap totem = Totem;
		sc_tools toolz = Gioco.Di<sc_tools>("ztools");
		// practice: the best lap first, in the total column; strips under centerUp
		Assert.Equal("Free Practice", T("messageBoard"));
		Assert.Equal("Ugo", Striscia(0, "nick"));
		Assert.Equal(Tempo(Auto.bestLap), Striscia(0, "totale"));
		Assert.Equal("", Striscia(0, "bestlap"));
		// Strip 1 sits 3.5 units below centerUp, compared to three decimals.
		Assert.Equal(toolz.centerUp.position.y - 3.5f, totem.chartListoni[1].transform.position.y, 3);
		// practice over: engines off, then the cars on the slots in ranking order, their practice laps gone
		Gioco.Fai("frames 60");
		Assert.Equal("Practice Over", T("messageBoard"));
		Assert.All(Auto4(), b => Assert.False(b.GetComponent<sc_car>().enabled));
		Gioco.Fai("frames 320");
		// The player, first in practice, is placed on slot posto_1.
		Assert.Equal(Gioco.Trova("posto_1").transform.position, Mf.car.transform.position);
		Assert.All(Auto4(), b => Assert.True(b.giri == 0 && b.totalTimeLaps == 0));
		// lights, the race by laps to the finish, the winner, the podium
		string[] corso = { "Get Ready!", "5 Laps to Go ", "4 Laps to Go ", "3 Laps to Go ", "2 Laps to Go ", "LAST! LAP!",
			" *** FINISH! ***", "The Winner is: Ugo", "Ready for new Race?" };
		var visti = new List<string>();
		sc_car_broadcast io = Mf.car.GetComponent<sc_car_broadcast>();
		float km = Auto.kmTotali;
		// Each change of the board text is recorded, up to 4000 frames or until "Ready for new
		// Race?" appears.
		for (int f = 0; f < 4000 && !visti.Contains(corso[8]); f++)
		{
			Gioco.Fai("frames 1");
			if (visti.LastOrDefault() != T("messageBoard")) visti.Add(T("messageBoard"));
		}
		// Other messages may come in between; filtering to the expected ones and keeping the first
		// of each must give exactly this order, trailing spaces included.
		Assert.Equal(corso, visti.Where(corso.Contains).Distinct());
		// five whole laps of the 200 m track, the first from the first pass of the line
		Assert.Equal(5, io.giri);
		// Five laps of 200 m make 1 km, with at most 0.01 km to spare.
		Assert.InRange(Auto.kmTotali - km, 1, 1.01f);
		Assert.True(!Auto.enabled && Auto.speed == 0);
		Assert.True(totem.GetComponent<AudioSource>().isPlaying);
		// reset: disconnected, back to the main screen, no cars left; a new race has its own 4 cars
		Gioco.Fai("frames 310");
		Assert.Equal(PeerState.Disconnected, PhotonNetwork.connectionStateDetailed);
		Assert.True(Gioco.Trova("ui_0").activeSelf && !totem.gameObject.activeSelf);
		Assert.Equal(80, Gioco.Di<sc_state_machine_best_lap>("_main_state_machine").stato);
		Assert.Empty(Auto4());
		Gioco.Fai("set _main_state_machine stato 105", "frames 200");
		Assert.Equal(4, Auto4().Length);
		// the second race has its own reds and greens, and starts after them
		sc_semaforo s = Gioco.Di<sc_semaforo>("semaforo");
		var luci = new List<string>();
		for (int f = 0; f < 2000 && T("messageBoard") != corso[1]; f++)
		{
			Gioco.Fai("frames 1");
			// One string holds the first red and first green names together, so a change to either
			// light adds one entry to luci.
			string l = Luce(s.rossi[0]) + Luce(s.verdi[0]);
			if (luci.LastOrDefault() != l) luci.Add(l);
		}
		// The second race shows all lights off, then red, then green, before "5 Laps to Go "
		// appears.
		Assert.Equal(new[] { "rosso_spentoverde_spento", "rosso_accesoverde_spento", "rosso_spentoverde_acceso" }, luci);
	}

	[Fact]
	public void TabelloneOrdinato()
	{
		Offline();
		Gioco.Fai("hold up", "frames 450");
		sc_tabellone tab = Gioco.Di<sc_tabellone>("tabellone");
		// Each of the first four rows reads "laps - total - last - best", split on " - ".
		string[][] righe = tab.scritte.Take(4).Select(s => s.GetComponent<TextMesh>().text.Split(" - ")).ToArray();
		for (int i = 0; i < 3; i++)
		{
			int g0 = int.Parse(righe[i][0]), g1 = int.Parse(righe[i + 1][0]);
			// Rows go by laps in descending order, and on equal laps by total time in ascending
			// order.
			Assert.True(g0 > g1 || g0 == g1 && float.Parse(righe[i][1]) <= float.Parse(righe[i + 1][1]));
		}
		sc_car_broadcast io = Mf.car.GetComponent<sc_car_broadcast>();
		// After 450 frames of holding up, the player leads, so row 0 is the player's and carries
		// the car's colour.
		Assert.Equal(io.giri + " - " + Tempo(io.totalTimeLaps) + " - " + Tempo(io.lastLap) + " - " + Tempo(io.bestLap), tab.scritte[0].GetComponent<TextMesh>().text);
		Assert.Equal(Mf.car.GetComponent<Renderer>().material.color, tab.scritte[0].GetComponent<Renderer>().material.color);
		// Row 1 sits 2 units below the title, compared to three decimals.
		Assert.Equal(tab.titolo.position.y - 2, tab.scritte[1].transform.position.y, 3);
	}

	[Fact]
	public void Semaforo()
	{
		Offline();
		sc_semaforo s = Gioco.Di<sc_semaforo>("semaforo");
		// the grid done, the race controller turns the lights on
		for (int f = 0; f < 1200 && Luce(s.rossi[0]) == "rosso_spento"; f++) Gioco.Fai("frames 1");
		Assert.True(s.via && Totem.grigliaOk);
		Assert.Equal(new[] { "rosso_acceso", "rosso_spento" }, new[] { Luce(s.rossi[0]), Luce(s.rossi[1]) });
		// 61 frames later the second red is on and the third is still off; after 184 more all reds
		// are on and the start is not yet given.
		Gioco.Fai("frames 61");
		Assert.Equal(new[] { "rosso_acceso", "rosso_spento" }, new[] { Luce(s.rossi[1]), Luce(s.rossi[2]) });
		Gioco.Fai("frames 184");
		Assert.All(s.rossi, r => Assert.Equal("rosso_acceso", Luce(r)));
		Assert.False(s.partenza);
		// 35 frames later the reds go off, the greens come on, the start is given and the horn
		// plays, 280 frames after the first red.
		Gioco.Fai("frames 35");
		Assert.All(s.rossi, r => Assert.Equal("rosso_spento", Luce(r)));
		Assert.All(s.verdi, v => Assert.Equal("verde_acceso", Luce(v)));
		Assert.True(s.partenza);
		Assert.Equal("horn2", s.GetComponent<AudioSource>().clip.name);
		Gioco.Fai("frames 100");
		Assert.All(s.verdi, v => Assert.Equal("verde_spento", Luce(v)));
		Assert.False(s.cameraSemaforo.activeSelf);
	}

	[Fact]
	public void AiutiDiGara()
	{
		Gioco.Carica("best_lap");
		// another player's copy turns kinematic on waking, ours does not
		GameObject prefab = (GameObject)Resources.Load("car");
		foreach (int chi in new[] { 2, 1 })
		{
			// The prefab's owner is set before each copy, and each copy must wake with that owner:
			// kinematic for player 2 only.
			prefab.GetComponent<PhotonView>().ownerId = chi;
			GameObject copia = (GameObject)Object.Instantiate(prefab);
			Assert.Equal(chi == 2, copia.GetComponent<Rigidbody>().isKinematic);
			// Each copy is switched off after the check.
			copia.SetActive(false);
		}
		Gioco.Fai("frames 2", "type Ugo\\n", "frames 2", "set _main_state_machine stato 105", "frames 40");
		Transform raggi = Gioco.Trova("rays").transform;
		// The rays wait off screen at (-1000, -2000, 0); Raggi brings them to the origin and 16
		// frames later they are back.
		Assert.Equal(new Vector3(-1000, -2000, 0), raggi.localPosition);
		Gioco.Fai("send speedFx Raggi");
		Assert.Equal(Vector3.zero, raggi.localPosition);
		Gioco.Fai("frames 16");
		Assert.Equal(new Vector3(-1000, -2000, 0), raggi.localPosition);
		sc_button_accelleratore pedale = Gioco.Di<sc_button_accelleratore>("throttle");
		Gioco.Fai("press throttle");
		Assert.True(pedale.accellera);
		// Pressed, the pedal is scaled 1.2 times its released size of (1.5, 1.5, 0.1).
		Assert.Equal(new Vector3(1.8f, 1.8f, 0.12f), pedale.transform.localScale);
		Gioco.Fai("release mouse", "frames 1");
		Assert.False(pedale.accellera);
		Assert.Equal(new Vector3(1.5f, 1.5f, 0.1f), pedale.transform.localScale);
		// the label follows the pin on the GUI
		sc_tools toolz = Gioco.Di<sc_tools>("ztools");
		Vector3 p = Camera.main.WorldToScreenPoint(Gioco.Trova("pinVedo").transform.position), e = Gioco.Trova("etichettaPin").transform.position;
		// Screen coordinates are mapped linearly between downLeft and upRight: a pin at half the
		// screen width puts the label halfway between their x values.
		Assert.Equal(toolz.downLeft.position.x + p.x / Screen.width * (toolz.upRight.position.x - toolz.downLeft.position.x), e.x, 3);
		Assert.Equal(toolz.downLeft.position.y + p.y / Screen.height * (toolz.upRight.position.y - toolz.downLeft.position.y), e.y, 3);
		sc_visible_or_not pin = Gioco.Di<sc_visible_or_not>("pinVedo");
		Assert.True(pin.isVisible);
		Gioco.Fai("set pinVedo enabled false", "frames 1");
		Assert.False(pin.isVisible);
	}

	[Fact]
	public void ClassificaProveEGara()
	{
		Offline();
		Gioco.Fai("frames 125");
		sc_car_broadcast[] b = Auto4();
		// The engines are stopped so that the values set below stay as set.
		foreach (sc_car_broadcast c in b) c.SpegniMotore();
		// practice by best lap, a car without a lap (88888) last and blank
		double[] migliori = { 88888, 5.5, 4.25, 7 };
		for (int i = 0; i < 4; i++) b[i].bestLap = b[i].lastLap = migliori[i];
		Gioco.Fai("send totem ChartRefresh", "frames 1");
		// Practice order is by best lap ascending: 4.25 (b[2]), 5.5 (b[1]), 7 (b[3]), then the car
		// without a lap.
		Assert.Equal(new[] { b[2].nickname, b[1].nickname, b[3].nickname, "" }, Enumerable.Range(0, 4).Select(i => Striscia(i, "nick")));
		Assert.Equal(new[] { "4.25", "5.5", "7", "" }, Enumerable.Range(0, 4).Select(i => Striscia(i, "totale")));
		// race by laps, then by total time
		int[] giri = { 3, 3, 2, 4 };
		double[] totali = { 30, 25, 9, 50 };
		for (int i = 0; i < 4; i++) { b[i].giri = giri[i]; b[i].totalTimeLaps = totali[i]; b[i].lastLap = 8; }
		Gioco.Fai("set totem stato 100", "send totem ChartRefresh", "frames 1");
		// In the race: b[3] on 4 laps first, then b[1] and b[0] on 3 laps ordered by total (25
		// before 30), and b[2] on 2 laps last.
		Assert.Equal(new[] { "50", "25", "30", "9" }, Enumerable.Range(0, 4).Select(i => Striscia(i, "totale")));
		// With the five-lap race seen in ProveGrigliaGaraPodioEReset, a leader on 4 laps is on the
		// last lap.
		Assert.Equal("LAST! LAP!", T("messageBoard"));
		// a long race: 34 laps still ahead of 33; the race standings and the podium in the same order
		for (int i = 0; i < 4; i++) b[i].giri += 30;
		Gioco.Fai("set totem giriGara 40", "send totem ChartRefresh", "frames 1");
		Assert.Equal(new[] { "50", "25", "30", "9" }, Enumerable.Range(0, 4).Select(i => Striscia(i, "totale")));
		foreach (string metodo in new[] { "ClassificaGara", "Festeggiamenti" })
		{
			Gioco.Fai("send totem " + metodo, "frames 1");
			// The race standings and the podium must give the same order of nicknames as the race
			// strips.
			Assert.Equal(new[] { b[3].nickname, b[1].nickname, b[0].nickname, b[2].nickname }, Enumerable.Range(0, 4).Select(i => Striscia(i, "nick")));
		}
	}

	[Fact]
	public void QuizScadenzaESpintaBreve()
	{
		Quiz();
		sc_quiz_manager quiz = Gioco.Di<sc_quiz_manager>("mainframe");
		// With parametroSpinta at 0.1, the right answer still gives 300 power, but within 52
		// frames the power is back to 0.
		Gioco.Fai("set mainframe parametroSpinta 0.1", "type " + quiz.esattoString, "frames 1");
		Assert.Equal(300, Auto.power);
		Gioco.Fai("frames 52");
		Assert.Equal(0, Auto.power);
		Assert.Equal("giusto", quiz.GetComponent<AudioSource>().clip.name);
		// no answer: at the deadline the next question comes, with the wrong sound
		Gioco.Fai("frames 440");
		// With no answer after 440 frames, the clock is past 9.5; 20 frames later a new question
		// has restarted it and the wrong sound has played.
		Assert.True(quiz.tempoTrascorso > 9.5f);
		Gioco.Fai("frames 20");
		Assert.True(quiz.tempoTrascorso < 0.5f);
		Assert.Equal("sbagliato", quiz.GetComponent<AudioSource>().clip.name);
	}
}
