// Stand-in for Unity's scene graph (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A RequireComponent names its required type in tipo, and AddComponent adds that type first
	/// when the object lacks it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type tipo;
		public RequireComponent(Type tipo) { this.tipo = tipo; }
	}
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool distrutto;
		string nome = "";
		public virtual string name { get { return nome; } set { nome = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.distrutto, bn = (object)b == null || b.distrutto;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object originale, Vector3 posizione, Quaternion rotazione)
		{
			GameObject copia = Clona(originale);
			copia.transform.position = posizione;
			copia.transform.rotation = rotazione;
			return Risultato(originale, copia);
		}
		public static Object Instantiate(Object originale) { return Risultato(originale, Clona(originale)); }

		static Object Risultato(Object originale, GameObject copia)
		{
			Motore.Registra(copia);
			return originale is Component ? (Object)copia.GetComponent(originale.GetType()) : copia;
		}

		// Copies the whole hierarchy with its components; references inside the copy point at the copy.
		static GameObject Clona(Object originale)
		{
			GameObject radice = originale is Component ? ((Component)originale).gameObject : (GameObject)originale;
			var mappa = new Dictionary<Object, Object>();
			GameObject copia = CopiaOggetti(radice, null, mappa);
			foreach (var coppia in mappa)
				if (coppia.Key is Component && !(coppia.Key is Transform)) CopiaCampi(coppia.Key, coppia.Value, mappa);
			copia.name = radice.name + "(Clone)";
			return copia;
		}

		static GameObject CopiaOggetti(GameObject o, Transform padre, Dictionary<Object, Object> mappa)
		{
			GameObject c = new GameObject(o.name, false);
			c.tag = o.tag;
			c.attivo = o.attivo;
			mappa[o] = c;
			mappa[o.transform] = c.transform;
			c.transform.CopiaLocale(o.transform, padre);
			foreach (Component k in o.componenti)
			{
				if (k is Transform) continue;
				Component nuovo = (Component)Activator.CreateInstance(k.GetType(), true);
				nuovo.gameObject = c;
				c.componenti.Add(nuovo);
				mappa[k] = nuovo;
			}
			foreach (Transform figlio in o.transform.figli.ToArray()) CopiaOggetti(figlio.gameObject, c.transform, mappa);
			return c;
		}

		static void CopiaCampi(Object da, Object a, Dictionary<Object, Object> mappa)
		{
			Assembly motore = typeof(Object).Assembly;
			for (Type t = da.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					// Scripts keep public and [SerializeField] fields; the engine's components keep all.
					if (t.Assembly != motore && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					f.SetValue(a, Rimappa(f.GetValue(da), mappa));
				}
		}

		static object Rimappa(object v, Dictionary<Object, Object> mappa)
		{
			Object trovato;
			if (v is Object && mappa.TryGetValue((Object)v, out trovato)) return trovato;
			Array arr = v as Array;
			// Only arrays are cloned and remapped here: a List or any other non-array field value
			// passes through as the same reference, so the original and the copy share it, whereas
			// Unity's Instantiate serializes such lists into new ones for the copy.
			if (arr == null) return v;
			arr = (Array)arr.Clone();
			for (int i = 0; i < arr.Length; i++) arr.SetValue(Rimappa(arr.GetValue(i), mappa), i);
			return arr;
		}

		public static void Destroy(Object o)
		{
			if (o == null) return;
			Motore.daDistruggere.Add(o);
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			foreach (GameObject g in Motore.oggetti.ToArray())
				if (g.activeInHierarchy && g.GetComponent<T>() != null) return g.GetComponent<T>();
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag in this stub, whereas Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		[NonSerialized] internal bool attivo = true;
		internal List<Component> componenti = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool registra)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			componenti.Add(transform);
			if (registra) Motore.Registra(this);
		}

		public bool activeSelf { get { return attivo; } }
		public bool activeInHierarchy { get { return attivo && !distrutto && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool valore)
		{
			if (attivo == valore) return;
			attivo = valore;
			if (valore) Motore.Sveglia(this);
			else Motore.FermaCoroutine();
		}

		public Component GetComponent(Type tipo)
		{
			foreach (Component c in componenti) if (tipo.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return componenti.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type tipo)
		{
			foreach (RequireComponent r in tipo.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.tipo) == null) AddComponent(r.tipo);
			Component c = (Component)Activator.CreateInstance(tipo, true);
			c.gameObject = this;
			componenti.Add(c);
			if (Motore.inCorso && activeInHierarchy) Motore.Sveglia(this);
			return c;
		}

		/// <summary>Inactive objects are left out unless asked for, as in Unity; disabled components are not.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			var lista = new List<T>();
			Raccogli(lista, includeInactive);
			return lista.ToArray();
		}
		void Raccogli<T>(List<T> lista, bool inattivi) where T : Component
		{
			if (!inattivi && !activeInHierarchy) return;
			foreach (Component c in componenti) if (c is T) lista.Add((T)c);
			foreach (Transform f in transform.figli) f.gameObject.Raccogli(lista, inattivi);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>Calls the method on every script of this object (an active one), with the value if it takes one.</summary>
		public void SendMessage(string metodo, object valore = null)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in componenti.ToArray()) Motore.Invia(c, metodo, valore);
		}

		/// <summary>By name, or by a path "a/b/c" that ends the object's hierarchy path; active objects only.</summary>
		public static GameObject Find(string nome)
		{
			string[] parti = nome.Trim('/').Split('/');
			foreach (GameObject g in Motore.oggetti)
			{
				if (!g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parti.Length - 1;
				while (i >= 0 && t != null && t.name == parti[i]) { t = t.parent; i--; }
				if (i < 0) return g;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Motore.oggetti.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type tipo) { return gameObject.GetComponent(tipo); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public void SendMessage(string metodo, object valore = null) { gameObject.SendMessage(metodo, valore); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so turning it on or off calls nothing, whereas setting
		/// Unity's Behaviour.enabled runs OnEnable or OnDisable on a script.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool sveglio, avviato;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			if (!gameObject.activeInHierarchy) { Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); return c; }
			Motore.coroutine.Add(c);
			c.Avanza();
			return c;
		}
		public void StopCoroutine(Coroutine routine) { Motore.coroutine.Remove(routine); }
		public void StopAllCoroutines() { Motore.coroutine.RemoveAll(c => c.proprietario == this); }
	}

	public class Transform : Component
	{
		Transform padre;
		internal List<Transform> figli = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return padre; }
			set
			{
				// The world position and rotation stay where they were.
				Vector3 p = position;
				Quaternion r = rotation;
				if (padre != null) padre.figli.Remove(this);
				padre = value;
				if (padre != null) padre.figli.Add(this);
				position = p;
				rotation = r;
			}
		}
		internal void CopiaLocale(Transform da, Transform nuovoPadre)
		{
			padre = nuovoPadre;
			if (padre != null) padre.figli.Add(this);
			localPosition = da.localPosition;
			localRotation = da.localRotation;
			localScale = da.localScale;
		}

		/// <summary>The parent's position plus the local one; the parents' rotation and scale are not applied.</summary>
		public Vector3 position
		{
			get { return padre == null ? localPosition : padre.position + localPosition; }
			set { localPosition = padre == null ? value : value - padre.position; }
		}
		public Quaternion rotation
		{
			get { return padre == null ? localRotation : padre.rotation * localRotation; }
			set { localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value; }
		}
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return figli.Count; } }
		public Transform GetChild(int i) { return figli[i]; }
	}
}
