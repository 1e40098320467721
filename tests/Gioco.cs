using UnityEngine;
using Xunit;

// The engine is one static scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene from the start as a player does: typed commands, one frame each.</summary>
static class Gioco
{
	public static void Carica(string scena) { Scene.Carica(scena); }
	public static void Fai(params string[] righe) { foreach (string r in righe) Program.Esegui(r); }
	public static GameObject Trova(string nome) { return Program.Trova(nome); }
	public static T Di<T>(string nome) where T : Component { return Program.Trova(nome).GetComponent<T>(); }
}
