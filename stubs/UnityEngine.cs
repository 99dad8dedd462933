// Stand-in for the Unity engine: the members the scripts call, and the frame loop (Engine) that
// the host drives. No rendering, physics or sound.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }

	// An active copy of the whole tree; references between the original's own objects point into the copy.
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
		Dictionary<Object, Object> map = new Dictionary<Object, Object>();
		GameObject g = ((GameObject)original).Copy(map, null);
		foreach(Component c in map.Values.OfType<MonoBehaviour>())
			foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if(f.GetValue(c) is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
		g.name = original.name + "(Clone)";
		g.transform.position = position;
		g.transform.rotation = rotation;
		Engine.Wake(g);
		return g;
	}
	/// <summary>
	/// The tree is marked and removed at once, whereas Unity destroys at the end of the frame; only
	/// a GameObject is accepted here.
	/// </summary>
	public static void Destroy(Object o){
		foreach(GameObject g in Engine.Tree((GameObject)o)) g.dead = true;
		Engine.all.RemoveAll(g => g.dead);
	}
	/// <summary>
	/// Passing a component throws here, and a child keeps its whole root because Frame checks only
	/// the root's flag; Unity accepts components and applies the call to root objects only.
	/// </summary>
	public static void DontDestroyOnLoad(Object o){ ((GameObject)o).keep = true; }
	internal Object Clone(){ return (Object)MemberwiseClone(); }
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	// prefab: kept out of the scene with its tree; keep: DontDestroyOnLoad.
	public bool prefab, keep, dead;
	bool active = true;
	internal List<Component> comps = new List<Component>();

	public GameObject(string name){
		this.name = name;
		transform = new Transform{ gameObject = this };
		comps.Add(transform);
		Engine.all.Add(this);
	}
	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && !dead && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive(bool value){ active = value; Engine.Wake(this); }
	public T GetComponent<T>(){ return comps.OfType<T>().FirstOrDefault(); }
	public T[] GetComponentsInChildren<T>(){ return Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray(); }
	public T AddComponent<T>() where T : Component, new(){ return (T)Add(new T()); }
	internal Component Add(Component c){
		c.gameObject = this;
		comps.Add(c);
		Engine.Wake(this);
		return c;
	}
	internal GameObject Copy(Dictionary<Object, Object> map, Transform parent){
		GameObject g = new GameObject(name){ active = active, tag = tag };
		map[this] = g;
		map[transform] = g.transform;
		g.transform.parent = parent;
		g.transform.localPosition = transform.localPosition;
		foreach(Component c in comps.Skip(1)){
			Component k = (Component)c.Clone();
			if(k is MonoBehaviour m) m.Reset();
			k.gameObject = g;
			g.comps.Add(k);
			map[c] = k;
		}
		foreach(Transform t in transform.children) t.gameObject.Copy(map, g.transform);
		return g;
	}
	// By name, or by a "parent/child" path, among active objects.
	public static GameObject Find(string path){
		string[] p = path.Split('/');
		return Engine.Live().FirstOrDefault(g => {
			Transform t = g.transform;
			for(int i = p.Length - 1; i >= 0; i--, t = t.parent) if(t == null || t.name != p[i]) return false;
			return true;
		});
	}
	public static GameObject[] FindGameObjectsWithTag(string tag){ return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	public static GameObject FindGameObjectWithTag(string tag){ return FindGameObjectsWithTag(tag).FirstOrDefault(); }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	class Routine { public string name; public IEnumerator e; public double at; }
	List<Routine> routines = new List<Routine>();
	internal bool awoken, started;

	public void StartCoroutine(IEnumerator e){ Run(new Routine{ e = e }); }
	public void StartCoroutine(string method){ Run(new Routine{ e = (IEnumerator)Engine.Call(this, method), name = method }); }
	public void StopCoroutine(string method){ routines.RemoveAll(r => r.name == method); }
	// Runs to the next yield; a WaitForSeconds resumes it that much game time later.
	void Run(Routine r){
		routines.Remove(r);
		try {
			if(r.e == null || !r.e.MoveNext()) return;
		} catch(System.Exception x){ Debug.Log(x); return; }
		r.at = Engine.time + (r.e.Current is WaitForSeconds w ? w.seconds : 0);
		routines.Add(r);
	}
	internal void Resume(){
		foreach(Routine r in routines.ToList()) if(routines.Contains(r) && r.at <= Engine.time + 1e-6) Run(r);
	}
	internal void Reset(){ routines = new List<Routine>(); awoken = started = false; }
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 forward = new Vector3(0f, 0f, 1f);
	internal List<Transform> children = new List<Transform>();
	Transform up;

	public Transform parent {
		get { return up; }
		set {
			Vector3 p = position;
			if(up != null) up.children.Remove(this);
			up = value;
			if(up != null) up.children.Add(this);
			position = p;
		}
	}
	public Vector3 position {
		// The parent's offset is added without rotation or scale, unlike Unity.
		get { return up == null ? localPosition : up.position + localPosition; }
		set { localPosition = up == null ? value : value - up.position; }
	}
	/// <summary>
	/// Only forward changes and rotation stays as it was, unlike Unity's LookAt.
	/// </summary>
	public void LookAt(Vector3 target){
		Vector3 d = target - position;
		float l = (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		if(l > 0f) forward = new Vector3(d.x / l, d.y / l, d.z / l);
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public override string ToString(){ return "(" + x + ", " + y + ", " + z + ")"; }
}

public struct Quaternion {
	public static Quaternion identity;
}

public struct Color {
	public static Color black;
}

public static class Random {
	static System.Random r = new System.Random();
	public static int Range(int min, int max){ return r.Next(min, max); }
}

// A resource is a text file under Resources/: a line a child of the prefab, its name then its components.
public static class Resources {
	/// <summary>
	/// A missing file throws here, whereas Unity's Resources.Load returns null.
	/// </summary>
	public static Object Load(string path){
		GameObject g = new GameObject(path){ prefab = true };
		foreach(string l in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".txt"))){
			string[] w = l.Split(' ');
			GameObject k = new GameObject(w[0]);
			k.transform.parent = g.transform;
			foreach(string c in w.Skip(1)) k.Add((Component)System.Activator.CreateInstance(System.Type.GetType("UnityEngine." + c)));
		}
		return g;
	}
}

public class TextMesh : Component {
	public string text;
}

public class AudioSource : Behaviour {
	public void Play(){ Debug.Log("sound: " + name); }
}

public class Sprite : Object {
}

public class Camera : Behaviour {
	public static Camera main { get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds(float seconds){ this.seconds = seconds; }
}

public static class Debug {
	public static void Log(object message){ System.Console.Error.WriteLine(message); }
}

public static class Application {
	public static int loadedLevel;
	public static string loadedLevelName;
	public static string persistentDataPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "game");
	public static void LoadLevel(string name){ Engine.next = name; }
	public static void LoadLevel(int index){ LoadLevel(Engine.levels[index]); }
}

// The engine's loop: the host sets the levels' build order, builds a level when asked, and runs frames.
public static class Engine {
	public static List<GameObject> all = new List<GameObject>();
	public static double time;
	public static float step = 0.02f;
	public static int frame;
	public static string[] levels;
	public static System.Action<string> build;
	internal static string next;

	public static List<GameObject> Live(){ return all.Where(g => g.activeInHierarchy).ToList(); }
	public static IEnumerable<GameObject> Tree(GameObject g){
		yield return g;
		foreach(Transform t in g.transform.children.ToList()) foreach(GameObject k in Tree(t.gameObject)) yield return k;
	}
	// Awake, once, for each script of an active object in the scene.
	internal static void Wake(GameObject g){
		foreach(GameObject k in Tree(g).Where(x => x.activeInHierarchy).ToList())
			foreach(MonoBehaviour m in k.comps.OfType<MonoBehaviour>().Where(x => !x.awoken).ToList()){
				m.awoken = true;
				Call(m, "Awake");
			}
	}
	// A script's message, if it has it; what it throws is logged, as the engine does.
	public static object Call(object o, string method, params object[] args){
		MethodInfo m = o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(m == null) return null;
		try {
			return m.Invoke(o, args);
		} catch(TargetInvocationException x){ Debug.Log(x.InnerException); return null; }
	}
	public static List<MonoBehaviour> Scripts(){ return Live().SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList(); }
	static void Each(bool start, System.Action<MonoBehaviour> a){
		foreach(MonoBehaviour m in Scripts())
			if(m.enabled && m.gameObject.activeInHierarchy && m.started != start) a(m);
	}
	public static void Frame(){
		frame++;
		Each(true, m => { m.started = true; if(Call(m, "Start") is IEnumerator e) m.StartCoroutine(e); });
		Each(false, m => Call(m, "Update"));
		Each(false, m => m.Resume());
		Each(false, m => Call(m, "LateUpdate"));
		time += step;
		if(next == null) return;
		string level = next;
		next = null;
		foreach(GameObject g in all) if(!Root(g).keep) g.dead = true;
		all.RemoveAll(g => g.dead);
		Application.loadedLevelName = level;
		Application.loadedLevel = System.Array.IndexOf(levels, level);
		build(level);
	}
	static GameObject Root(GameObject g){ return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }
}
}

namespace UnityEngine.UI {
public class Text : Behaviour {
	public string text;
}
}
