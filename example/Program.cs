// The host's part: loads a scene and runs the player loop, one frame per typed line of standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1 || !Scene.scene.ContainsKey(args[0]))
		{
			Console.WriteLine("usage: dotnet run --project example -- SCENE   (" + string.Join(", ", Scene.scene.Keys) + ")");
			return 1;
		}
		Scene.Carica(args[0]);
		string riga;
		while (!Application.uscita && (riga = Console.ReadLine()) != null)
		{
			try { Esegui(riga); }
			catch (Exception e) { Console.WriteLine("? " + e.Message); }
		}
		return 0;
	}

	/// <summary>Applies one typed command, then runs its frame (or its N frames).</summary>
	public static void Esegui(string riga)
	{
		string[] p = riga.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (p.Length == 0 ? "" : p[0])
		{
			case "": break;
			case "frames": frames = int.Parse(p[1]); break;
			case "key": Input.Premi(Input.Tasto(p[1]), false); break;
			case "hold": Input.Premi(Input.Tasto(p[1]), true); break;
			case "release":
				if (p[1] == "mouse") Input.RilasciaMouse();
				else Input.Rilascia(Input.Tasto(p[1]));
				break;
			case "type": Input.Scrivi(riga.Trim().Substring(5).Replace("\\n", "\n").Replace("\\b", "\b")); break;
			case "click": Input.Clicca(Punto(p), false); break;
			case "press": Input.Clicca(Punto(p), true); break;
			case "touch": Input.Tocca(Punto(p)); break;
			case "send":
				string[] s = riga.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				Invia(Trova(s[1]), s[2], s.Skip(3).ToArray());
				break;
			case "set": Imposta(Trova(p[1]), p[2], p[3]); break;
			case "inspect": Ispeziona(Trova(p[1])); break;
			case "show": Mostra(); break;
			default: throw new ArgumentException("commands: frames N, key K, hold K, release K|mouse, type TEXT, click/press/touch X Y|OBJECT, send OBJECT METHOD [ARG...], set OBJECT FIELD VALUE, inspect OBJECT, show");
		}
		for (int i = 0; i < frames && !Application.uscita; i++) Motore.Frame();
	}

	/// <summary>An object by name or path, active ones first.</summary>
	public static GameObject Trova(string nome)
	{
		GameObject g = GameObject.Find(nome) ?? Motore.oggetti.Find(o => o.name == nome);
		if (g == null) throw new ArgumentException("no object " + nome);
		return g;
	}

	static Vector3 Punto(string[] p)
	{
		if (p.Length > 2) return new Vector3(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture), 0);
		return Schermo(Trova(p[1]).transform.position) ?? throw new ArgumentException(p[1] + " is off-screen");
	}

	/// <summary>A world point's screen point through the camera that sees it; null if none does.</summary>
	static Vector3? Schermo(Vector3 p)
	{
		Camera cam = Motore.Attivi<Camera>().Find(c => c.enabled && c.Vede(p));
		return cam == null ? (Vector3?)null : cam.WorldToScreenPoint(p);
	}

	static object Valore(Type tipo, string testo)
	{
		if (tipo == typeof(GameObject)) return Trova(testo);
		return Convert.ChangeType(testo, tipo, CultureInfo.InvariantCulture);
	}

	/// <summary>GameObject.SendMessage, as a UI button's message does, with the argument typed for the method; with more arguments, the method called as a script calls it.</summary>
	static void Invia(GameObject g, string metodo, string[] arg)
	{
		object valore = null;
		foreach (Component c in g.GetComponents<Component>())
		{
			MethodInfo m = c.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetParameters().Length != arg.Length) continue;
			object[] valori = m.GetParameters().Select((q, i) => Valore(q.ParameterType, arg[i])).ToArray();
			if (arg.Length > 1) m.Invoke(c, valori);
			else if (arg.Length == 1) valore = valori[0];
		}
		if (arg.Length < 2) g.SendMessage(metodo, valore);
	}

	/// <summary>A public field, as the Inspector sets it during play.</summary>
	static void Imposta(GameObject g, string campo, string testo)
	{
		foreach (Component c in g.GetComponents<Component>())
		{
			FieldInfo f = c.GetType().GetField(campo);
			if (f != null) { f.SetValue(c, Valore(f.FieldType, testo)); return; }
		}
		throw new ArgumentException(g.name + " has no field " + campo);
	}

	/// <summary>Its components' public fields and own properties; not material, since reading it gives the renderer its own copy.</summary>
	static void Ispeziona(GameObject g)
	{
		Console.WriteLine(g.name + (g.activeInHierarchy ? "" : " (inactive)") + " at " + g.transform.position);
		foreach (Component c in g.GetComponents<Component>())
		{
			Console.WriteLine("  " + c.GetType().Name);
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) Console.WriteLine("    " + f.Name + " = " + Testo(f.GetValue(c)));
			foreach (PropertyInfo q in c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				if (q.GetIndexParameters().Length == 0 && q.Name != "material") Console.WriteLine("    " + q.Name + " = " + Testo(q.GetValue(c)));
		}
	}

	/// <summary>A value as inspect prints it: a collection's elements, an animation clip's name and whether it plays.</summary>
	static object Testo(object v)
	{
		AnimationState s = v as AnimationState;
		if (s != null) return s.name + (s.enabled ? " (playing)" : "");
		return v is IEnumerable && !(v is string) ? "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Testo)) + "]" : v;
	}

	/// <summary>The screen: each active object with a renderer or a text, with its screen point through the camera that sees it.</summary>
	static void Mostra()
	{
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed") + (AudioListener.pause ? ", sound off" : ", sound on"));
		foreach (GameObject g in Motore.oggetti.ToArray())
		{
			Renderer r = g.GetComponent<Renderer>();
			TextMesh t = g.GetComponent<TextMesh>();
			tk2dTextMesh t2 = g.GetComponent<tk2dTextMesh>();
			if (!g.activeInHierarchy || r == null && t == null && t2 == null) continue;
			Vector3? s = Schermo(g.transform.position);
			string testo = t != null ? t.text : t2 != null ? t2.text : null;
			Console.WriteLine(g.name + (s == null ? " off-screen" : " (" + Math.Round(s.Value.x) + ", " + Math.Round(s.Value.y) + ")") + (testo != null ? " \"" + testo.Replace("\n", "\\n") + "\"" : ""));
		}
	}
}
