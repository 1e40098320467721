using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Zombie Beat: the screens (35 ui panels, the chart board, the nickname fields), the game's mainframe with three
	/// zombies, the fire-spitting jaws and the taj. The panels come before "_main_state_machine", as they were saved.
	/// </summary>
	static void ZombieBeat()
	{
		sc_tools toolz = Strumenti();
		Camera[] posizioni = PosizioniCamera();
		Transform[] ui = SchermateConClassifica(35, toolz, 14, 21);

		// il gioco: tre zombie che camminano verso la camera, le mascelle sputafuoco e il taj
		sc_zombie_manager zombie = Oggetto("zombieManager", new Vector3(0, 0, 5)).AddComponent<sc_zombie_manager>();
		zombie.gameObject.AddComponent<AudioSource>();
		zombie.zombieType = new GameObject[3];
		zombie.zombieScream = new[] { Suono("urlo_1"), Suono("urlo_2"), Suono("urlo_3") };
		for (int i = 0; i < 3; i++)
		{
			Animation a = Sagoma("zombie_" + (i + 1), new Vector3(i - 1, 0, 0), new Vector3(1, 2, 1), zombie.transform).AddComponent<Animation>();
			a.AddClip("walk", 8f); a.AddClip("attack1", 1.2f); a.AddClip("attack2", 1.4f); a.AddClip("fallBack", 2f);
			a.AddClip("run", 3f); a.AddClip("hit2", 0.8f); a.AddClip("shamble", 4f);
			zombie.zombieType[i] = a.gameObject;
		}
		sc_jaw_manager drago = Oggetto("drago", new Vector3(0, -2, 2)).AddComponent<sc_jaw_manager>();
		drago.jaws = Sagoma("mascelle", Vector3.zero, new Vector3(1, 0.5f, 1), drago.transform).transform;
		drago.fire = Sagoma("fuoco", new Vector3(0, 0, 1), new Vector3(0.5f, 0.5f, 2), drago.jaws);
		sc_taj taj = Sagoma("taj", new Vector3(0, 1, 8), new Vector3(4, 3, 1)).AddComponent<sc_taj>();
		taj.particle = Sagoma("particella", new Vector3(0, 2, 0), new Vector3(0.3f, 0.3f, 0.3f), taj.transform);
		sc_mainframe_zombie_beat mainframe = Oggetto("mainframe", Vector3.zero).AddComponent<sc_mainframe_zombie_beat>();
		mainframe.enabled = false;
		mainframe.speedIniziale = 3;
		mainframe.zombieManager = zombie.gameObject;
		mainframe.taj = taj.gameObject;

		GameObject main = Oggetto("_main_state_machine", Vector3.zero);
		main.AddComponent<AudioSource>().clip = Suono("musica");
		sc_state_machine_zombie_beat sm = main.AddComponent<sc_state_machine_zombie_beat>();
		sm.ui = ui;
		sm._GUI = ui[0].parent;
		sm.cameraMain = GameObject.Find("Main Camera").GetComponent<Camera>();
		sm.cameraPosizioni = posizioni;
		sm.comunicazioneScore = Scritta("comunicazioneScore", new Vector3(0, 1, -0.1f), ui[7]).gameObject;
		sm.mainframe = mainframe.gameObject;
		sm.versionManager = GameObject.Find("versionManager");
		sm.ztools = toolz.gameObject;
		sm.interstitialOgni = 3;
		sm.bannerOn = true;
		sm.zeroAdv = sm.massiveAdv = false;
	}
}
