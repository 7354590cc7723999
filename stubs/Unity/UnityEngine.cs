// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which can't be had here: only the
// members that the game's scripts, the start and the tests call, and the player loop (dongu) that runs them in
// frames of 0.02 s. Scenes are not written, so GameObject.Find, Transform.Find and the GetComponent calls make
// what a scene would hold when nothing has that name or component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public static GameObject Instantiate(GameObject original)
		{
			return original.kopya(original.name + "(Clone)");
		}

		/// <summary>
		/// Removes only a GameObject, and at once, so it is gone for the rest of the frame; Unity
		/// delays destruction to the end of the frame and also removes a Component passed to it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			(obj as GameObject)?.yokEt();
		}

		public static T[] FindObjectsOfType<T>()
		{
			return dongu.nesneler.SelectMany(g => g.GetComponents<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform { get; }
		internal List<Component> bilesenler = new List<Component>();
		internal bool yok;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(RectTransform));
			dongu.nesneler.Add(this);
		}

		public static GameObject Find(string name)
		{
			return dongu.nesneler.FirstOrDefault(g => g.name == name) ?? new GameObject(name);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			bilesenler.Add(c);
			return c;
		}

		public T[] GetComponents<T>()
		{
			return bilesenler.OfType<T>().ToArray();
		}

		public T GetComponent<T>() where T : Component, new() => bulYaDaEkle<T>(new[] { this });
		public T GetComponentInChildren<T>() where T : Component, new() => bulYaDaEkle<T>(altAgac());
		public T GetComponentInParent<T>() where T : Component, new() => bulYaDaEkle<T>(ustler());

		// The first such component on these objects; where there is none, the scene would hold one here.
		T bulYaDaEkle<T>(IEnumerable<GameObject> nesneler) where T : Component
		{
			return nesneler.SelectMany(g => g.GetComponents<T>()).FirstOrDefault() ?? (T)AddComponent(typeof(T));
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently; Unity's SendMessage by default
			// requires a receiver and reports an error when there is none.
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>()) dongu.cagir(m, methodName, value);
		}

		IEnumerable<GameObject> altAgac()
		{
			return new[] { this }.Concat(transform.cocuklar.SelectMany(c => c.gameObject.altAgac()));
		}

		IEnumerable<GameObject> ustler()
		{
			for (Transform t = transform; t != null; t = t.parent) yield return t.gameObject;
		}

		internal GameObject kopya(string ad)
		{
			GameObject g = new GameObject(ad);
			g.transform.position = transform.position;
			((RectTransform)g.transform).sizeDelta = ((RectTransform)transform).sizeDelta;
			foreach (Component c in bilesenler.Where(c => c != transform)) g.bilesenler.Add(c.kopya(g));
			foreach (Transform c in transform.cocuklar) c.gameObject.kopya(c.name).transform.SetParent(g.transform, false);
			return g;
		}

		internal void yokEt()
		{
			yok = true;
			dongu.nesneler.Remove(this);
			transform.parent?.cocuklar.Remove(transform);
			foreach (Transform c in transform.cocuklar.ToArray()) c.gameObject.yokEt();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;

		public T GetComponent<T>() where T : Component, new() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component, new() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() where T : Component, new() => gameObject.GetComponentInParent<T>();

		internal Component kopya(GameObject g)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			if (c is MonoBehaviour m) m.basladi = false;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool basladi;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { sahip = this, adimlar = routine };
			dongu.ilerlet(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour sahip;
		internal IEnumerator adimlar;
		internal float uyanma;
	}

	public class WaitForSeconds
	{
		internal float sure;

		public WaitForSeconds(float seconds)
		{
			sure = seconds;
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal List<Transform> cocuklar = new List<Transform>();
		public Vector3 position, localPosition;

		public Transform Find(string n)
		{
			Transform c = cocuklar.FirstOrDefault(t => t.name == n);
			if (c == null)
			{
				c = new GameObject(n).transform;
				c.SetParent(this, false);
			}
			return c;
		}

		/// <summary>
		/// worldPositionStays is ignored and position is left as it was; Unity, given true, changes
		/// the local position so the world position stays.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			parent?.cocuklar.Remove(this);
			parent = p;
			p.cocuklar.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
	}

	public struct Rect
	{
		public float width, height;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Animator : Component
	{
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> degerler = new Dictionary<string, string>();

		public static void SetString(string key, string value) => degerler[key] = value;
		public static string GetString(string key) => degerler.GetValueOrDefault(key, "");
		public static bool HasKey(string key) => degerler.ContainsKey(key);
		public static void DeleteKey(string key) => degerler.Remove(key);
		public static void DeleteAll() => degerler.Clear();
		/// <summary>
		/// Writes nothing: values live in memory and are lost with the process, unlike Unity, which
		/// keeps them on disk.
		/// </summary>
		public static void Save() { }
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Newtonsoft also fills properties and accepts shapes Unity's JsonUtility rejects, such as
		/// top-level arrays and dictionaries.
		/// </summary>
		public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, whatever machine runs this; Unity reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> alanlar = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			alanlar.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>
	/// Posts the form when it is made; a coroutine that yields it goes on in the next frame.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient istemci = new HttpClient();
		public string text, error;

		public WWW(string url, WWWForm form)
		{
			try
			{
				// Blocks the calling thread until the reply arrives; Unity's WWW sends in the
				// background while the coroutine waits.
				HttpResponseMessage cevap = istemci.PostAsync(url, new FormUrlEncodedContent(form.alanlar)).Result;
				text = cevap.Content.ReadAsStringAsync().Result;
				if (!cevap.IsSuccessStatusCode) error = (int)cevap.StatusCode + " " + cevap.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	/// <summary>
	/// The player loop, which Unity runs by itself: each frame calls Start once, then FixedUpdate and Update, resumes
	/// the coroutines that are due and carries out a scene load asked for during the frame.
	/// </summary>
	public static class dongu
	{
		internal static readonly List<GameObject> nesneler = new List<GameObject>();
		static readonly List<Coroutine> coroutineler = new List<Coroutine>();
		internal static string yuklenecekSahne;

		public static bool mesgul => coroutineler.Count > 0 || yuklenecekSahne != null || davranislar().Any(m => !m.basladi);

		static MonoBehaviour[] davranislar() => nesneler.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();

		public static void kare()
		{
			Time.deltaTime = 0.02f;
			Time.time += Time.deltaTime;
			MonoBehaviour[] hepsi = davranislar();
			foreach (MonoBehaviour m in hepsi.Where(m => !m.basladi && !m.gameObject.yok))
			{
				m.basladi = true;
				cagir(m, "Start", null);
			}
			foreach (MonoBehaviour m in hepsi.Where(m => !m.gameObject.yok))
			{
				cagir(m, "FixedUpdate", null);
				cagir(m, "Update", null);
			}
			foreach (Coroutine c in coroutineler.Where(c => c.uyanma <= Time.time).ToArray())
			{
				coroutineler.Remove(c);
				if (!c.sahip.gameObject.yok) ilerlet(c);
			}
			if (yuklenecekSahne != null)
			{
				foreach (GameObject g in nesneler) g.yok = true;
				nesneler.Clear();
				coroutineler.Clear();
				string ad = yuklenecekSahne;
				yuklenecekSahne = null;
				SceneManager.yuklendi(ad);
			}
		}

		internal static void ilerlet(Coroutine c)
		{
			bool devam = false;
			try
			{
				devam = c.adimlar.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
			if (!devam) return;
			c.uyanma = Time.time + (c.adimlar.Current is WaitForSeconds w ? w.sure : 0.01f);
			coroutineler.Add(c);
		}

		internal static void cagir(object hedef, string yontem, object deger)
		{
			MethodInfo m = hedef.GetType().GetMethod(yontem, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				m?.Invoke(hedef, m.GetParameters().Length == 0 ? null : new[] { deger });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		static Scene aktif;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => aktif;

		public static void LoadScene(string sceneName)
		{
			dongu.yuklenecekSahne = sceneName;
		}

		internal static void yuklendi(string ad)
		{
			aktif = new Scene { name = ad };
			sceneLoaded?.Invoke(aktif, LoadSceneMode.Single);
		}
	}
}
