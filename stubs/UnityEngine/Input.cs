// Stand-in for Unity's Input (UnityEngine), fed by the host's typed commands one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape, Space, UpArrow, W, KeypadPeriod, KeypadEnter, JoystickButton1, JoystickButton3
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static HashSet<KeyCode> tenuti = new HashSet<KeyCode>(), giu = new HashSet<KeyCode>(), perUnFrame = new HashSet<KeyCode>();
		static bool mouseTenuto, mouseGiu, mouseUnFrame;
		static string testo = "";
		static Touch[] tocchi = new Touch[0];
		static readonly Dictionary<string, KeyCode> nomi = new Dictionary<string, KeyCode>
		{
			{ "up", KeyCode.UpArrow }, { "space", KeyCode.Space }, { "escape", KeyCode.Escape },
			{ "enter", KeyCode.KeypadEnter }, { "[.]", KeyCode.KeypadPeriod },
			// The project's input buttons.
			{ "esc", KeyCode.Escape }
		};

		/// <summary>A key by Unity's name ("up", "space", "w"), by its KeyCode name, or a button name ("Esc").</summary>
		public static KeyCode Tasto(string nome)
		{
			KeyCode k;
			if (nomi.TryGetValue(nome.ToLowerInvariant(), out k) || Enum.TryParse(nome, true, out k)) return k;
			throw new ArgumentException("unknown key: " + nome);
		}

		public static bool GetKey(KeyCode k) { return tenuti.Contains(k); }
		public static bool GetKey(string nome) { return GetKey(Tasto(nome)); }
		public static bool GetKeyDown(KeyCode k) { return giu.Contains(k); }
		public static bool GetButton(string nome) { return GetKey(Tasto(nome)); }
		public static string inputString { get { return testo; } }
		public static Vector3 mousePosition;
		public static bool GetMouseButton(int b) { return b == 0 && mouseTenuto; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && mouseGiu; }
		public static Touch[] touches { get { return tocchi; } }
		public static int touchCount { get { return tocchi.Length; } }

		/// <summary>Down this frame; held until Rilascia, or only this frame.</summary>
		public static void Premi(KeyCode k, bool tieni)
		{
			giu.Add(k);
			tenuti.Add(k);
			if (!tieni) perUnFrame.Add(k);
		}
		public static void Rilascia(KeyCode k) { tenuti.Remove(k); }
		public static void Scrivi(string t) { testo = t; }
		public static void Clicca(Vector3 punto, bool tieni)
		{
			mousePosition = punto;
			mouseGiu = mouseTenuto = true;
			mouseUnFrame = !tieni;
		}
		public static void RilasciaMouse() { mouseTenuto = false; }
		public static void Tocca(Vector3 punto) { tocchi = new[] { new Touch { position = punto } }; }

		internal static void FineFrame()
		{
			giu.Clear();
			tenuti.ExceptWith(perUnFrame);
			perUnFrame.Clear();
			testo = "";
			tocchi = new Touch[0];
			mouseGiu = false;
			if (mouseUnFrame) mouseTenuto = mouseUnFrame = false;
		}

		internal static void Azzera()
		{
			tenuti.Clear(); perUnFrame.Clear();
			mouseTenuto = mouseUnFrame = false;
			mousePosition = Vector3.zero;
			FineFrame();
		}
	}
}
