/*
 * Drives the pierrot scene through Gioco commands and checks the results frame by frame: buttons
 * that write states, the photographer's timed shots and flashes, the bump when a key is clicked,
 * the pause, and helper components. Each test first loads the scene. The static helpers look
 * objects up by name on every call, so they stay valid after a reload. The later tests assert
 * rules the earlier ones lean on: clicks outside the listed keys, pause stopping scaled time, one
 * flash per shot, and camera and UI placement.
 */
using UnityEngine;
using Xunit;

/// <summary>The `pierrot` scene: its buttons, the photographer, the tap and pause buttons and the helpers.</summary>
public class PierrotTest
{
	/// <summary>
	/// Counts spawned flashes by their clone name, so each shot is expected to add exactly one.
	/// </summary>
	static int Flash() { return Motore.oggetti.FindAll(o => o.name == "flash(Clone)").Count; }
	static bool Premuto(string nome) { return Gioco.Di<sc_button_pressed>(nome).pressed; }
	static float Scala(string nome) { return Gioco.Trova(nome).transform.localScale.x; }
	static bool Musica() { return Gioco.Di<AudioSource>("_main_state_machine").isPlaying; }
	static bool Pausa() { return Gioco.Trova("camera_pausa").activeSelf; }

	[Fact]
	public void BottoniPierrotScrivonoLoStatoEAlternanoLoSchermoIntero()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 3", "send pierrot_1 ButtonCommand");
		Assert.Equal(200, Gioco.Di<sc_state_machine_pierrot>("_state_machine_pierrot").stato);
		Gioco.Fai("send schermo_intero ButtonCommand");
		Assert.True(Screen.fullScreen);
		Gioco.Fai("send schermo_intero ButtonCommand");
		Assert.False(Screen.fullScreen);
	}

	[Fact]
	public void IlFotografoScattaAUnSecondoEMezzoPoiNoPiaceEScattoCorto()
	{
		Gioco.Carica("pierrot");
		sc_state_machine stato = Gioco.Di<sc_state_machine>("_state_machine");
		Animation anim = Gioco.Di<Animation>("ciccio");
		// 75 frames of 0.02 s make 1.5 s: the shot animation is playing, but its flash has not
		// spawned yet and the state is still 0.
		Gioco.Fai("frames 75");
		Assert.True(anim.IsPlaying("scatto"));
		Assert.Equal(0, Flash());
		Assert.Equal(0, stato.stato);
		Gioco.Fai("frames 2");
		Assert.Equal(1, Flash());
		Assert.Equal(2500, stato.stato);
		Assert.Equal(Gioco.Trova("qui_flash").transform.position, Gioco.Trova("flash(Clone)").transform.position);
		// Resetting the state and setting skipB switches ciccio to no_piace at once; 48 frames
		// later there is still one flash, and 3 more bring scatto_short and the second flash.
		Gioco.Fai("set _state_machine stato 0", "set ciccio skipB True");
		Assert.True(anim.IsPlaying("no_piace"));
		Gioco.Fai("frames 48");
		Assert.Equal(1, Flash());
		Gioco.Fai("frames 3");
		Assert.True(anim.IsPlaying("scatto_short"));
		Assert.Equal(2, Flash());
		Assert.Equal(2500, stato.stato);
	}

	[Fact]
	public void UnClicPremeIlTastoELoIngrandisceUnAttimo()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 3", "click tasto_1");
		Assert.True(Premuto("tasto_1"));
		Assert.False(Premuto("tasto_0"));
		// A click presses tasto_1 and bumps it to 1.2. The press clears after one frame, while the
		// bump holds through nine more frames and is gone on the tenth.
		Assert.Equal(1.2f, Scala("tasto_1"), 4);
		Assert.Equal(1f, Scala("tasto_0"));
		Gioco.Fai("frames 1");
		Assert.False(Premuto("tasto_1"));
		Gioco.Fai("frames 8");
		Assert.Equal(1.2f, Scala("tasto_1"), 4);
		Gioco.Fai("frames 1");
		Assert.Equal(1f, Scala("tasto_1"));
	}

	[Fact]
	public void LaPausaFermaIlTempoELaMusicaEdEsceRiprendendoORicominciando()
	{
		Gioco.Carica("pierrot");
		foreach (string esci in new[] { "pausa_esci", "pausa_ricomincia" })
		{
			Gioco.Fai("frames 3", "click pausa", "frames 1");
			Assert.Equal(0f, Time.timeScale);
			Assert.False(Musica());
			Assert.True(Pausa());
			Gioco.Fai("click " + esci);
			Assert.Equal(1f, Time.timeScale);
			Assert.True(Musica());
			// The pause camera stays 9 frames after leaving and is off on the 10th; the loop
			// checks both ways out, resume and restart, on the same loaded scene.
			Gioco.Fai("frames 9");
			Assert.True(Pausa());
			Gioco.Fai("frames 1");
			Assert.False(Pausa());
		}
	}

	[Fact]
	public void IlTastoStatoScriveNellaMacchinaAStati()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 3", "click tasto_stato", "frames 1");
		Assert.Equal(300, Gioco.Di<sc_state_machine>("_state_machine").stato);
		Assert.False(Premuto("tasto_stato"));
	}

	[Fact]
	public void GliAiutiMisuranoScorronoScrivonoEMettonoLaUi()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 60");
		Assert.Equal("fps: 50", Gioco.Di<TextMesh>("fps").text);
		sc_dim dim = Gioco.Di<sc_dim>("misura");
		Assert.Equal(new[] { 1f, 2f }, new[] { dim.altezza, dim.larghezza });
		Gioco.Trova("misura").transform.localScale = new Vector3(4, 3, 1);
		Gioco.Fai("send misura Misura");
		Assert.Equal(new[] { 3f, 4f }, new[] { dim.altezza, dim.larghezza });
		sc_shift_offset scorre = Gioco.Di<sc_shift_offset>("sfondo");
		// The expected offset counts 61 steps of 0.02 s at 0.5 per second: 0.5 × 61 × 0.02 = 0.61.
		// The same 0.02 s step is why the fps line reads 50.
		Assert.Equal(0.5f * 61 * 0.02f, scorre.offset, 3);
		Assert.Equal(scorre.offset, Gioco.Di<Renderer>("sfondo").sharedMaterial.mainTextureOffset.x);
		Gioco.Fai("send debugger DebugW ciao 1");
		Assert.Equal("ciao", Gioco.Di<TextMesh>("debug_1").text);
		Assert.Equal(Gioco.Trova("_main_state_machine").transform, Gioco.Trova("ui_0").transform.parent);
		Assert.Null(Gioco.Trova("ui_1").transform.parent);
		Assert.Equal(50, Gioco.Di<sc_state_machine_BASE>("_main_state_machine").stato);
	}

	// Rules the scene rests on.

	[Fact]
	public void UnClicFuoriDaiTastiElencatiNonPremeNulla()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 3", "click 5 5", "click pierrot_0");
		// Neither a bare screen point nor pierrot_0 is among the manager's buttons, so every
		// listed key stays unpressed at scale 1 and the pierrot state stays 0.
		foreach (GameObject t in Gioco.Di<sc_button_manager_old>("tasti").buttons) { Assert.False(Premuto(t.name)); Assert.Equal(1f, Scala(t.name)); }
		Assert.Equal(0, Gioco.Di<sc_state_machine_pierrot>("_state_machine_pierrot").stato);
	}

	[Fact]
	public void InPausaLaFisicaEIlTempoScalatoSiFermano()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 3", "click pausa", "frames 1");
		float offset = Gioco.Di<sc_shift_offset>("sfondo").offset;
		// timeScale is 0 here, so over 20 frames the press is never cleared and the bump never
		// shrinks; after pausa_esci, 10 frames restore both.
		Gioco.Fai("click tasto_0", "frames 20");
		// sc_button_base no longer clears, the bump no longer shrinks, the offset stands still.
		Assert.True(Premuto("tasto_0"));
		Assert.Equal(1.2f, Scala("tasto_0"), 4);
		Assert.Equal(offset, Gioco.Di<sc_shift_offset>("sfondo").offset);
		Gioco.Fai("click pausa_esci", "frames 10");
		Assert.False(Premuto("tasto_0"));
		Assert.Equal(1f, Scala("tasto_0"));
	}

	[Fact]
	public void IlFotografoFlashaUnaVoltaSolaENoPiacePrimaDelloScattoLoInterrompe()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 95");
		Assert.Equal(1, Flash());
		// Reloading gives a fresh photographer. Setting skipB at frame 10, before the 75-frame
		// shot, ends after 150 frames with exactly one flash and no animation playing.
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 10", "set ciccio skipB True", "frames 150");
		Assert.Equal(1, Flash());
		Assert.False(Gioco.Di<Animation>("ciccio").isPlaying);
	}

	[Fact]
	public void LaBasePiazzaTelecameraEUi()
	{
		Gioco.Carica("pierrot");
		Gioco.Fai("frames 3", "send _main_state_machine PlaceCamera 1");
		// PlaceCamera 1 puts the main camera at (0, 0, -12) with a 50° field of view; PlaceUI 0
		// then moves ui_0 onto the center anchor.
		Assert.Equal(new Vector3(0, 0, -12), Camera.main.transform.position);
		Assert.Equal(50f, Camera.main.fieldOfView);
		Gioco.Fai("click tasto_2");
		Assert.True(Premuto("tasto_2"));
		Gioco.Fai("send _main_state_machine PlaceUI 0");
		Assert.Equal(Gioco.Trova("center").transform.position, Gioco.Trova("ui_0").transform.position);
	}
}
