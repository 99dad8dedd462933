/*
 * Holds the player's progress and the car, driver and upgrade lists for the whole run, and keeps
 * its object across level loads. Awake registers the single instance and, when progress.xml
 * exists, overwrites money, the choices, the level bests and each car's upgrades with the saved
 * values; saveProgress writes them back. Prices and car objects come from the scene setup and are
 * never saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Lives for the whole game: money, the level bests, the cars, drivers and upgrades, and the saved
/// progress, read back in Awake.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager me;
	public int money;
	public int incar;
	public int inmat;
	public int inperso;
	public int inlevel;
	// Indexed by the level's number, 1 to 100.
	public int[] lvl = new int[101];
	public List<voiture> car = new List<voiture>();
	public List<pilote> perso = new List<pilote>();
	public List<piece> stuff = new List<piece>();

	public class voiture {
		[XmlIgnore] public GameObject iam;
		public bool igot;
		public int atk;
		public int def;
		public int level;
		public int nitro;
		[XmlIgnore] public int cost;
	}
	public class pilote {
		public GameObject iam;
	}
	public class piece {
		public int level;
		public int cost;
	}
	public class progress {
		public int money, incar, inmat, inperso;
		public int[] lvl;
		public List<voiture> car;
	}

	static string path(){ return Path.Combine(Application.persistentDataPath, "progress.xml"); }

	void Awake(){
	me = this;
	DontDestroyOnLoad(gameObject);
	if(!File.Exists(path())){ return; }
	progress p;
	using(FileStream f = File.OpenRead(path())){ p = (progress)new XmlSerializer(typeof(progress)).Deserialize(f); }
	// The saved array replaces lvl outright, so its length is whatever was saved.
	money = p.money; incar = p.incar; inmat = p.inmat; inperso = p.inperso; lvl = p.lvl;
	// Entries are matched by index over the shorter of the two lists, so cars beyond the saved
	// count keep their scene values.
	for(int i = 0; i < car.Count && i < p.car.Count; i++){
		car[i].igot = p.car[i].igot;
		car[i].atk = p.car[i].atk;
		car[i].def = p.car[i].def;
		car[i].level = p.car[i].level;
		car[i].nitro = p.car[i].nitro;
	}
	}

	public void saveProgress(){
	Directory.CreateDirectory(Application.persistentDataPath);
	using(FileStream f = File.Create(path())){
		// inlevel, perso and stuff are not part of progress, so each run starts them from their
		// scene values.
		new XmlSerializer(typeof(progress)).Serialize(f, new progress{ money = money, incar = incar, inmat = inmat, inperso = inperso, lvl = lvl, car = car });
	}
	}
}
