// The start: plays the engine's and the scenes' part. It builds each level's objects in code, with
// blank placeholders for art, and runs the commands read from standard input, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Writer shared by Say; each Run sets it again, so a later run's output goes only to the new
	/// writer.
	/// </summary>
	static TextWriter output;

	public static void Main(){ Run(Console.In, Console.Out); }

	/// <summary>
	/// Clears the engine's object list and clock so that runs in one process start from an empty
	/// scene, while Engine.frame and the Application fields carry on from the last run. The levels
	/// and the build delegate must be set before the first frame loads Menu.
	/// </summary>
	public static void Run(TextReader input, TextWriter o){
		output = o;
		Engine.all.Clear();
		Engine.time = 0;
		Engine.levels = new[]{ "Menu", "CarSelect", "Garage", "city" };
		Engine.build = Build;
		// Filled before it wakes, as the inspector would; its Awake reads the saved progress.
		GameObject g = New("GameManager");
		// If the object were active, AddComponent would call Awake at once, and Awake's loop over
		// car would find an empty list and restore no car from the save; SetActive(true) below
		// wakes it once the three cars are in place.
		g.SetActive(false);
		GameManager m = g.AddComponent<GameManager>();
		for(int i = 0; i < 3; i++){
			// Prices come to 5000, 10000 and 15000, and only car0 is owned from the start.
			m.car.Add(new GameManager.voiture{ iam = Car("car" + i), cost = 5000 * (i + 1), igot = i == 0 });
			m.perso.Add(new GameManager.pilote{ iam = new GameObject("perso" + i){ prefab = true } });
		}
		for(int i = 0; i < 8; i++) m.stuff.Add(new GameManager.piece{ cost = 100 });
		g.SetActive(true);
		// LoadLevel only records the level; the frame below builds it at its end, after the update
		// passes.
		Application.LoadLevel("Menu");
		Engine.Frame();
		string line;
		while((line = input.ReadLine()) != null){
			try {
				Command(line.Trim());
			} catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException){ Say("unknown command: " + line); }
			// Every line, even show or an unknown command, costs one frame of game time.
			Engine.Frame();
		}
	}

	static void Say(string s){ output.WriteLine(s); }

	static GameObject New(string name, GameObject parent = null, float x = 0f, float z = 0f){
		GameObject g = new GameObject(name);
		if(parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, 0f, z);
		return g;
	}

	static EasyFontTextMesh Font(string name){ return New(name).AddComponent<EasyFontTextMesh>(); }

	static ETCButton Button(string name, GameObject parent){ return New(name, parent).AddComponent<ETCButton>(); }

	static GameObject Car(string name){
		GameObject c = new GameObject(name){ prefab = true };
		c.AddComponent<IRDSCarControllerAI>();
		c.AddComponent<IRDSCarControllInput>();
		c.AddComponent<vehicule>();
		return c;
	}

	static void Cam(){ New("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera"; }

	/// <summary>
	/// Called by Engine.Frame after every object whose root is not kept has been dropped; a name
	/// outside these four gives an empty scene.
	/// </summary>
	static void Build(string level){
		if(level == "Menu"){
			Cam();
			// As a prefab, neither it nor its children are live or found by Find; it is the
			// template handed to MenuMap.
			GameObject b = new GameObject("bouton"){ prefab = true };
			Menu_info info = b.AddComponent<Menu_info>();
			info.txt_level = b.AddComponent<Text>();
			info.obj = New("score", b);
			info.txt_score = info.obj.AddComponent<Text>();
			info.cadena = New("cadena", b);
			info.bouto = b.AddComponent<bouton>();
			MenuMap map = New("MenuMap").AddComponent<MenuMap>();
			map.Map = New("Map");
			map.bt_droite = New("droite");
			map.bt_gauche = New("gauche");
			map.txt = Font("txt");
			map.pagecount = 9;
			map.bouton = b;
		} else if(level == "CarSelect"){
			menuboost mb = New("menuboost").AddComponent<menuboost>();
			mb.txt = Font("txt");
			mb.level = "Menu";
			Font("cash");
			for(int i = 0; i < 4; i++){ Font("info" + i); New("" + i); }
			foreach(string n in new[]{ "droite", "gauche", "buy", "readybt" }) New(n);
		} else if(level == "Garage"){
			Cam();
			MenuCreatorCar mc = New("MenuCreatorCar").AddComponent<MenuCreatorCar>();
			mc.money = Font("money");
			mc.buy = New("Buy");
			mc.pos = New("pos");
			mc.level = "CarSelect";
			foreach(string n in new[]{ "droite", "gauche", "BuyAll", "Start" }) New(n);
		} else if(level == "city"){
			easy e = New("easy").AddComponent<easy>();
			e.menu_player = New("controls");
			e.menu_end = New("menu_end");
			e.txt_score = New("score").AddComponent<Text>();
			e.fin_score = New("final", e.menu_end).AddComponent<Text>();
			e.son_take_bonus = New("take_bonus").AddComponent<AudioSource>();
			e.son_push_bonus = New("push_bonus").AddComponent<AudioSource>();
			e.sprite = new[]{ new Sprite(), new Sprite() };
			foreach(string n in new[]{ "haut", "bas", "gauche", "droite" }) Button(n, e.menu_player);
			e.bt_boost = Button("boost", e.menu_player);
			// With both false, ETCInput cannot find the boost button until something turns it on.
			e.bt_boost.activated = e.bt_boost.visible = false;
			Button("retry", e.menu_end);
			Button("end", e.menu_end);
			// While menu_end is inactive, Find misses it and its retry and end buttons.
			e.menu_end.SetActive(false);
			GameObject w = New("IRDSWPManager");
			w.AddComponent<IRDSWPManager>();
			w.AddComponent<IRDSPlaceCars>();
			w.AddComponent<IRDSStatistics>();
			// Respawn points sit at x = 0, 4, 8 and 12.
			for(int i = 0; i < 4; i++) New("spawn" + i, null, 4f * i).tag = "Respawn";
			New("finish", null, 40f, 100f).tag = "Finish";
			New("arrow").AddComponent<flechelook>();
		}
	}

	static void Frames(float seconds){
		// The frame count is rounded and never below one: 1 s at the 0.02 step is 50 frames, 0.1 s
		// is 5, and 0.001 s is 1.
		for(int i = 0; i < Math.Max(1, Math.Round(seconds / Engine.step)); i++) Engine.Frame();
	}

	static float Seconds(string s){ return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Broadcast(string message, Gesture gesture){
		// Sent by name through reflection to every enabled script on a live object; scripts
		// without that method are skipped.
		foreach(MonoBehaviour m in Engine.Scripts()) if(m.enabled) Engine.Call(m, message, gesture);
	}

	static bool Race(){
		// easy.me outlives a level change as a reference, so its object's dead flag tells whether
		// it belongs to the current scene.
		if(easy.me != null && !easy.me.gameObject.dead && easy.me.input != null) return true;
		Say("no race is running");
		return false;
	}

	static void Command(string line){
		// The line is split into at most two parts so the argument keeps its spaces; hold splits
		// it again.
		string[] w = line.Split(new[]{ ' ' }, 2);
		string arg = w.Length > 1 ? w[1] : string.Empty;
		GameObject g;
		// An unknown level name falls through to the last branch and is reported as an unknown
		// command.
		if(w[0] == "load" && Engine.levels.Contains(arg)){
			Application.LoadLevel(arg);
		} else if(w[0] == "wait"){
			Frames(Seconds(arg));
		} else if(w[0] == "touch"){
			if((g = GameObject.Find(arg)) != null) Broadcast("On_TouchStart", new Gesture{ pickObject = g });
			else Say("no such object: " + arg);
		} else if(w[0] == "swipe" && (arg == "Left" || arg == "Right")){
			Broadcast("On_SwipeEnd", new Gesture{ swipe = (SwipeDirection)Enum.Parse(typeof(SwipeDirection), arg) });
		} else if(w[0] == "hold"){
			string[] a = arg.Split(' ');
			ETCButton b = (g = GameObject.Find(a[0])) == null ? null : g.GetComponent<ETCButton>();
			if(b == null){ Say("no such button: " + a[0]); return; }
			// Frames first raises Engine.frame to this value, so GetButtonDown is true only in
			// that first frame and GetButton is true in every frame until the reset below.
			b.held = Engine.frame + 1;
			Frames(Seconds(a[1]));
			// The button is released before the one extra frame that Run adds after the command.
			b.held = 0;
		} else if(w[0] == "air" && Race()){
			easy.me.input.onGround = false;
			Frames(Seconds(arg));
			easy.me.input.onGround = true;
		} else if(w[0] == "finish" && Race()){
			easy.me.carI.EndRace();
		} else if(w[0] == "bonus" && Race()){
			easy.me.take_bonus();
		} else if(line == "show"){
			GameManager m = GameManager.me;
			Say("level: " + Application.loadedLevelName);
			Say("money: " + m.money + " incar: " + m.incar + " inmat: " + m.inmat + " inlevel: " + m.inlevel);
			for(int i = 0; i < m.car.Count; i++)
				Say("car " + i + ": igot " + m.car[i].igot + " atk " + m.car[i].atk + " def " + m.car[i].def + " level " + m.car[i].level + " nitro " + m.car[i].nitro);
			// Levels without a best are left out.
			for(int i = 0; i < m.lvl.Length; i++) if(m.lvl[i] != 0) Say("best " + i + ": " + m.lvl[i]);
			if(Camera.main != null) Say("camera: " + Camera.main.transform.position);
			foreach(GameObject k in Engine.Live()) if(TextOf(k) != null) Say(k.name + ": " + TextOf(k));
		} else if(w[0] == "show"){
			// Find sees only live objects; the fallback also finds inactive objects and prefabs,
			// but only by exact name, not by path.
			g = GameObject.Find(arg) ?? Engine.all.FirstOrDefault(k => k.name == arg);
			if(g == null){ Say("no such object: " + arg); return; }
			Say(g.name + ": active " + g.activeInHierarchy + ", position " + g.transform.position);
			foreach(Component c in g.comps)
				Say("  " + c.GetType().Name + ":" + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(f => " " + f.Name + "=" + Value(f.GetValue(c)))));
			foreach(Transform t in g.transform.children)
				Say("  child " + t.name + ": active " + t.gameObject.activeInHierarchy + (TextOf(t.gameObject) == null ? "" : ", text " + TextOf(t.gameObject)));
		} else {
			Say("unknown command: " + line);
		}
	}

	/// <summary>
	/// Engine objects are shown by name, collections by count and anything else by ToString; null
	/// gives an empty string.
	/// </summary>
	static string Value(object v){
		if(v is UnityEngine.Object o) return o.name;
		if(v is ICollection c) return "[" + c.Count + "]";
		return "" + v;
	}

	// What an object shows: the text of its text mesh, font or UI text.
	static string TextOf(GameObject g){
		// The first component in order with a public text or Text field wins; a null text gives an
		// empty string, while a null result from this method means no such component.
		foreach(Component c in g.comps){
			FieldInfo f = c.GetType().GetField("text") ?? c.GetType().GetField("Text");
			if(f != null) return "" + f.GetValue(c);
		}
		return null;
	}
}
