/*
 * Runs a race scene and its HUD. Start loads an ad, then places the player's car and three AI cars
 * with random cars and drivers on the Respawn points, shows the player menu and ends the race if
 * it is still running 60 seconds later. Update shows the score and starts after_end once
 * statistics report the race over; after_end banks the score, stores a new best, shows the end
 * menu and the ad, and saves. LateUpdate maps ETC buttons to throttle, brake, steering and nitro,
 * and handles retry or menu once the end menu is active.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;
using UnityEngine.UI;
using System;



public class easy : MonoBehaviour {
public static easy me { get; private set; }
public bool ready;
public bool check;
public IRDSWPManager ma;
public IRDSPlaceCars place;
public IRDSManager o;
public IRDSSkidmarks sky;
public IRDSLevelLoadVariables load;
public IRDSCarControllInput input;
public GameObject car;
public GameObject[] start_pos;
public IRDSCarControllerAI carI;
public IRDSStatistics stat;
public ETCButton bt_boost;
//bonus
public Sprite[] sprite;
public int bonus_type;
public GameObject[] obj_bonus;
public AudioSource son_take_bonus;
public AudioSource son_push_bonus;

void Awake(){
// me points to the latest instance to wake, for other scripts to reach as easy.me.
me = this;
}

	// Use this for initialization
	IEnumerator Start () {
		SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();

		yield return new WaitForSeconds(0.5f);
		menu_player.SetActive(false);
		// At least four objects must carry the Respawn tag, or the indexing below throws.
		start_pos = GameObject.FindGameObjectsWithTag("Respawn");
		GameObject start_1 = start_pos[0];
		GameObject start_2 = start_pos[1];
		GameObject start_3 = start_pos[2];
		GameObject start_4 = start_pos[3];
		place = GameObject.Find("IRDSWPManager").GetComponent<IRDSPlaceCars>();
		stat = GameObject.Find("IRDSWPManager").GetComponent<IRDSStatistics>();
		ma = GameObject.Find("IRDSWPManager").GetComponent<IRDSWPManager>();

		// The player's car is index incar and its driver model index inperso, set 1 unit above the
		// car's origin as its child.
		carI = place.AddNewCar(GameManager.me.car[GameManager.me.incar].iam,false);
		carI.gameObject.transform.position = start_1.transform.position;
		carI.gameObject.GetComponent<vehicule>().player = true;
		GameObject model;
		model = Instantiate(GameManager.me.perso[GameManager.me.inperso].iam, carI.transform.position, carI.transform.rotation) as GameObject;
		model.transform.parent = carI.transform;
		model.transform.localPosition = new Vector3(0f, 1f, 0f);
		carI.onRaceEnd = OnRaceEnd;


		// With int bounds the upper value is excluded, so any index in the car list can be drawn.
		IRDSCarControllerAI carIA = place.AddNewAICar(GameManager.me.car[UnityEngine.Random.Range(0, GameManager.me.car.Count)].iam, Color.black, string.Empty);
		carIA.gameObject.transform.position = start_2.transform.position;
		model = Instantiate(GameManager.me.perso[UnityEngine.Random.Range(0, GameManager.me.perso.Count)].iam , carIA.transform.position, carIA.transform.rotation) as GameObject;
		model.transform.parent = carIA.transform;
		model.transform.localPosition = new Vector3(0f, 1f, 0f);
		carIA.gameObject.GetComponent<IRDSCarControllInput>().startEngine = true;
		// Only this AI car hooks race start, and its callback turns on the player's engine.
		carIA.onRaceStart = OnRaceStart;

		carIA = place.AddNewAICar(GameManager.me.car[UnityEngine.Random.Range(0, GameManager.me.car.Count)].iam, Color.black, string.Empty);
		carIA.gameObject.transform.position = start_3.transform.position;
		model = Instantiate(GameManager.me.perso[UnityEngine.Random.Range(0, GameManager.me.perso.Count)].iam, carIA.transform.position, carIA.transform.rotation) as GameObject;
		model.transform.parent = carIA.transform;
		model.transform.localPosition = new Vector3(0f, 1f, 0f);
		carIA.gameObject.GetComponent<IRDSCarControllInput>().startEngine = true;

		carIA = place.AddNewAICar(GameManager.me.car[UnityEngine.Random.Range(0, GameManager.me.car.Count)].iam, Color.black, string.Empty);
		carIA.gameObject.transform.position = start_4.transform.position;
		model = Instantiate(GameManager.me.perso[UnityEngine.Random.Range(0, GameManager.me.perso.Count)].iam, carIA.transform.position, carIA.transform.rotation) as GameObject;
		model.transform.parent = carIA.transform;
		model.transform.localPosition = new Vector3(0f, 1f, 0f);
		carIA.gameObject.GetComponent<IRDSCarControllInput>().startEngine = true;



		// LateUpdate skips all driving input until this is set.
		input = carI.gameObject.GetComponent<IRDSCarControllInput>();
		yield return new WaitForSeconds(2.5f);
		menu_player.SetActive(true);
		ready = true;
		// Counting the earlier waits, the race is ended about 63 seconds after Start.
		yield return new WaitForSeconds(60f);
		StartCoroutine("after_end");
		}

	private void OnRaceStart(){
		Debug.Log("Joueuur START!");
		input.startEngine = true;
	}
	private void OnRaceEnd(){
		Debug.Log("Joueuur finish!");
	}

	// Update is called once per frame
	void Update () {
		if(ready){
		txt_score.text = score.ToString();
		// check keeps the end sequence from being started again on later frames.
		bool winner = stat.GetCurrentCarEndRace();
		Debug.Log(carI.racePosition +"end " + winner);
			if(winner && !check){
			check = true;
			StartCoroutine("after_end");
			}
		}
	}

public int score;
public Text txt_score;
public Text fin_score;
public GameObject menu_player;
public GameObject menu_end;

public bool active_end;
bool end;
/// <summary>
/// end makes a second call do nothing, whether from the timer, the finish check or trycrash.
/// Timeline: 0.5 s to hide the HUD, 0.5 s to fill the result, 0.75 s to the ad, 0.75 s to saving,
/// then 1 s before retry and end respond.
/// </summary>
IEnumerator after_end(){
if(!end){
end = true;
yield return new WaitForSeconds(0.5f);
menu_player.SetActive(false);
yield return new WaitForSeconds(0.5f);
// The best shown is the value from before this race, since it is updated just below.
fin_score.text = "final score \n" +score.ToString() +"\nbest:"+GameManager.me.lvl[GameManager.me.inlevel];
GameManager.me.money += score;
if(score >  GameManager.me.lvl[GameManager.me.inlevel]){
GameManager.me.lvl[GameManager.me.inlevel]= score;}
menu_end.SetActive(true);
yield return new WaitForSeconds(0.75f);
SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
yield return new WaitForSeconds(0.75f);
GameManager.me.saveProgress();
yield return new WaitForSeconds(1f);
active_end = true;
}
}



public bool boost;
public void take_bonus(){
// Shows a random icon on the boost button and makes it usable; the score gains 100 to 249, the
// upper bound being excluded.
int icon = UnityEngine.Random.Range(0,sprite.Length);
bt_boost.normalSprite = sprite[icon];
bt_boost.pressedSprite = sprite[icon];
bt_boost.activated = true;
bt_boost.visible = true;

son_take_bonus.Play();
score += UnityEngine.Random.Range(100,250);}

/// <summary>
/// Restarted on each boost press, so nitro lasts 3 seconds from the last press.
/// </summary>
IEnumerator after_boost(){
yield return new WaitForSeconds(3.0f);
boost = false;
}

/// <summary>
/// LateUpdate starts this on airborne frames and stops it by name on grounded ones, so the race
/// ends if the car is still off the ground after 2 seconds.
/// </summary>
IEnumerator trycrash(){
yield return new WaitForSeconds(2f);
if(!input.GetOnGround()){
StartCoroutine("after_end");
}}


void LateUpdate () {    
	if(active_end){    
	// Both buttons respond only after after_end sets active_end.
	if ( ETCInput.GetButtonDown("retry")){
Application.LoadLevel( Application.loadedLevel );
	}
	if ( ETCInput.GetButtonDown("end") ){
Application.LoadLevel( "Menu" );
		}
		}

    //Setting car input axis
	if(input!= null){
    //throttle
    if(!input.GetOnGround())
    {StartCoroutine("trycrash");
	}else {StopCoroutine("trycrash");}
	// Nitro follows boost every frame, so it stays on through the after_boost window.
	if(boost){input.activateNitro = true;} else {input.activateNitro = false;}
    if (ETCInput.GetButton("haut"))
    	{
	// Nothing is written here when the button is released.
	input.setThrottleInput(1);}  else {}
    
    //nitro
    if (ETCInput.GetButton("boost"))
    	{ bt_boost.activated = false;
    	  bt_boost.visible = false;
    	 son_push_bonus.Play();
    	boost = true;
    	StopCoroutine("after_boost");
		StartCoroutine("after_boost");
	 }
    	else {}
 
    //brake
    if (ETCInput.GetButton("bas"))
    	{
    	 input.setBrakeInput(1);
	}  else {}
    
    //steering
    if (ETCInput.GetButton("gauche"))
    	{
	input.setSteerInput(-1);
    	} else {}
 
    // Right is checked after left, so holding both ends with steering at 1.
    if (ETCInput.GetButton("droite"))
    	{
	input.setSteerInput(1);
    	} else {}

}
}


}
