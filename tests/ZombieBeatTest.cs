/*
 * Plays the zombie_beat scene through nickname entry, the run, pause, restart, game over, credits
 * and settings, driven by ButtonClick states and the Escape key. Ads and the leaderboard leave no
 * scene object, so the tests capture console output and count a marker text. Most tests start from
 * Menu(), which loads the scene and types a name, so they begin at the main menu.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ZombieBeatTest
{
	static string Vai(int stato) { return "send _main_state_machine ButtonClick " + stato; }
	static int Stato() { return Gioco.Di<sc_state_machine_zombie_beat>("_main_state_machine").stato; }
	static bool Attivo(string nome) { return Gioco.Trova(nome).activeInHierarchy; }
	static sc_mainframe_zombie_beat Mainframe() { return Gioco.Di<sc_mainframe_zombie_beat>("mainframe"); }
	/// <summary>
	/// Single throws unless exactly one Animation is active, so each call also asserts that one
	/// zombie is out.
	/// </summary>
	static Animation Zombie() { return Motore.Attivi<Animation>().Single(); }

	/// <summary>The lines' console output; how many times it says the text.</summary>
	static int Conta(string testo, params string[] righe)
	{
		// Output is redirected only while the commands run, and finally restores the old writer
		// even if a command throws. Regex.Escape makes the brackets in "[ads] interstitial" match
		// literally.
		TextWriter prima = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { Gioco.Fai(righe); } finally { Console.SetOut(prima); }
		return Regex.Matches(w.ToString(), Regex.Escape(testo)).Count;
	}

	static void Menu() { Gioco.Carica("zombie_beat"); Gioco.Fai("type Ugo\\n", "frames 3"); }

	[Fact]
	public void PartitaPausaRestartGameOverUscita()
	{
		Menu();
		Assert.True(Attivo("ui_0") && Ads.bannerVisible);
		Gioco.Fai(Vai(1000), "frames 2");
		Assert.True(Zombie().IsPlaying("walk") && Attivo("ui_19") && !Ads.bannerVisible);
		// Speed is 3 while playing and 0 under the pause screen; Time.time staying put over 20
		// frames shows that scaled time stops too.
		Assert.Equal(3f, Mainframe().speed);
		Gioco.Fai("key escape", "frames 2");
		Assert.True(Attivo("ui_20") && Ads.bannerVisible);
		Assert.Equal(0f, Mainframe().speed);
		// the scene's time stands still under the pause screen
		float t = Time.time;
		Gioco.Fai("frames 20");
		Assert.Equal(t, Time.time);
		Gioco.Fai("key escape", "frames 2");
		Assert.Equal(3f, Mainframe().speed);
		// Restart (1400) clears the 9 points; game over (4950) writes 120 into the score line and
		// the first chart entry.
		Gioco.Fai("set mainframe punti 9", Vai(1400), "frames 2");
		Assert.Equal(0, Mainframe().punti);
		Gioco.Fai("set mainframe punti 120", Vai(4950), "frames 2");
		Assert.Equal("Ugo Score : 120", Gioco.Di<TextMesh>("comunicazioneScore").text);
		Assert.Equal(120, Gioco.Di<sc_state_machine>("_state_machine").classificaPunti[0]);
		// After 1600 the menu is back with speed 0 and no quit; Escape from there quits.
		Gioco.Fai(Vai(1000), "frames 2", Vai(1600), "frames 3");
		Assert.True(Attivo("ui_0") && !Application.uscita);
		Assert.Equal(0f, Mainframe().speed);
		Gioco.Fai("key escape", "frames 2");
		Assert.True(Application.uscita);
	}

	[Fact]
	public void ZombieCamminaGiraEUrla()
	{
		Menu();
		Gioco.Fai(Vai(1000), "frames 2", "send zombieManager Gira");
		Animation z = Zombie();
		// Gira turns the zombie by 180° and leaves one enabled clip from the listed set.
		Assert.Equal(180f, z.transform.localEulerAngles.y, 2);
		Assert.Contains(z.clips.Single(c => c.enabled).name, new[] { "attack1", "attack2", "fallBack", "run", "hit2", "shamble" });
		Gioco.Fai("send zombieManager Scream");
		AudioSource voce = Gioco.Di<AudioSource>("zombieManager");
		Assert.True(voce.isPlaying);
		Assert.Contains(voce.clip, Gioco.Di<sc_zombie_manager>("zombieManager").zombieScream);
	}

	[Fact]
	public void FuocoAMascelleAperteSputaFuocoETaj()
	{
		Menu();
		GameObject fuoco = Gioco.Trova("fuoco");
		Assert.False(fuoco.activeSelf);
		// Waits up to 400 frames for the fire to start, with the jaws at 30°, then up to 250
		// frames for it to stop. SpitFire starts it again at once.
		for (int f = 0; f < 400 && !fuoco.activeSelf; f++) Gioco.Fai("frames 1");
		Assert.True(fuoco.activeSelf);
		Assert.Equal(30f, Gioco.Trova("mascelle").transform.localEulerAngles.x, 2);
		for (int f = 0; f < 250 && fuoco.activeSelf; f++) Gioco.Fai("frames 1");
		Assert.False(fuoco.activeSelf);
		Gioco.Fai("send drago SpitFire");
		Assert.True(fuoco.activeSelf);
		// dal taj: la particella si spegne, il gioco riprende alla sua velocità e va in pausa
		Gioco.Fai(Vai(1000), "frames 2", Vai(600), "frames 2", Vai(690), "frames 2");
		Assert.False(Gioco.Trova("particella").activeSelf);
		Assert.Equal(1100, Stato());
		Assert.Equal(3f, Mainframe().speed);
		Gioco.Fai("key escape", "frames 2");
		Assert.Equal(2100, Stato());
	}

	[Fact]
	public void ZombieCasualeSempreUnoSoloDrittoCheCammina()
	{
		Menu();
		var visti = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 40; i++)
		{
			// Forty restarts after a turn: each time the zombie walks facing 0°, and three
			// distinct names must turn up.
			Gioco.Fai("send zombieManager Gira", Vai(1400), "frames 2");
			Animation z = Zombie();
			Assert.True(z.IsPlaying("walk"));
			Assert.Equal(0f, z.transform.localEulerAngles.y, 2);
			visti.Add(z.name);
		}
		Assert.Equal(3, visti.Count);
	}

	[Theory]
	[InlineData(false, "0 0 1 0 0")]
	[InlineData(true, "0 0 0 0 0")]
	public void InterstitialUscendoDallaClassificaOgniInterstitialOgniSoloSeNonPagato(bool pagato, string attesi)
	{
		// The flag is reset to false in finally, so later tests see an unpaid copy even if this
		// one fails.
		AppStore.TestSetPurchased("full_version", pagato);
		try
		{
			Menu();
			// a play counts at its start and each leaving of the chart counts: the third count brings the ad
			string[] gioca = { Vai(1000), "frames 2", Vai(4950), "frames 2" }, classifica = { Vai(700), "frames 2", "key escape", "frames 3" };
			var visti = new System.Collections.Generic.List<int>();
			// Unpaid, only the third step shows an ad; paid, no step does.
			foreach (string[] passo in new[] { gioca, classifica, classifica, gioca, classifica })
				visti.Add(Conta("[ads] interstitial", passo));
			Assert.Equal(attesi, string.Join(" ", visti));
			Assert.True(Attivo("ui_0"));
		}
		finally { AppStore.TestSetPurchased("full_version", false); }
	}

	[Fact]
	public void PausaSoloAGiocoInCorso()
	{
		Menu();
		// With speed forced to 0, Escape reaches state 2000 but shows no pause screen; with speed
		// 2, Escape goes to 1100 and keeps that speed.
		Gioco.Fai(Vai(1000), "frames 2", "set mainframe speed 0", "key escape", "frames 5");
		Assert.Equal(2000, Stato());
		Assert.False(Attivo("ui_20"));
		Gioco.Fai("set mainframe speed 2", "frames 2", "key escape", "frames 2");
		Assert.Equal(2f, Mainframe().speed);
		Assert.Equal(1100, Stato());
	}

	[Fact]
	public void PubblicitaMassicciaAllAvvioEAllUscita()
	{
		Gioco.Carica("zombie_beat");
		Gioco.Di<sc_state_machine_zombie_beat>("_main_state_machine").massiveAdv = true;
		// With massiveAdv on, entering the menu shows one interstitial and Escape shows one more.
		// The exit panel ui_33 then waits for a second Escape to quit.
		Assert.Equal(1, Conta("[ads] interstitial", "type Ugo\\n", "frames 3"));
		Assert.Equal(1, Conta("[ads] interstitial", "key escape", "frames 15"));
		Assert.True(Attivo("ui_33") && !Application.uscita);
		Gioco.Fai("key escape", "frames 2");
		Assert.True(Application.uscita);
	}

	[Theory]
	[InlineData(0, "senza foto")]
	[InlineData(50, "CON foto")]
	public void RecordConFotoSoloNeiPrimiDieci(int punti, string testo)
	{
		Menu();
		// Either way panels ui_8 and ui_12 show, and Escape leads to the chart.
		Gioco.Fai(Vai(1000), "frames 2", "set mainframe punti " + punti, Vai(4950), "frames 2", Vai(5000), "frames 60");
		Assert.Equal(testo, Gioco.Di<tk2dTextMesh>("ui_13").text);
		Assert.True(Attivo("ui_8") && Attivo("ui_12"));
		Gioco.Fai("key escape", "frames 2");
		Assert.True(Attivo("tabellone"));
	}

	[Fact]
	public void CreditiAltriGiochiGameCenterImpostazioni()
	{
		Menu();
		// The credits take between 90 and 110 frames to show ui_11.
		Gioco.Fai(Vai(400), "frames 90");
		Assert.False(Attivo("ui_11"));
		Gioco.Fai("frames 20");
		Assert.True(Attivo("ui_5") && Attivo("ui_11"));
		// 500 opens more games and 800 opens the leaderboard, each logged once.
		Assert.Equal(1, Conta("[ads] more games", "key escape", "frames 2", Vai(500), "frames 2"));
		Assert.Equal(1, Conta("[game center] leaderboard opened", "key escape", "frames 2", Vai(800), "frames 2"));
		Gioco.Fai(Vai(200), "frames 2", Vai(220), "frames 1", Vai(230), "frames 1");
		Assert.Equal("Ugo", Gioco.Di<tk2dTextMesh>("ui_17").text);
		Assert.True(AudioListener.pause);
		Assert.False(Gioco.Di<sc_tools>("ztools").sfxOn);
	}
}
