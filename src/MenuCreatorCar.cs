/*
 * Runs a car shop screen. On start it shows the player's money, spawns the current car at the pos
 * marker, and shortly after builds two numbered button grids. Touches are dispatched by the picked
 * object's name: droite and gauche step page and move the camera to that page's grid, Buy spends
 * money on the car at index page and swaps the shown car, and Start loads the scene named by
 * level. Money, owned cars and the current car are read from and written to GameManager.me.
 */
using System.Collections;
using UnityEngine;
using System;

public class MenuCreatorCar : MonoBehaviour {
public int page;
public int pagecount;
GameObject bt_droite;
GameObject bt_gauche;
public AudioSource son;
GameObject BuyAll;
GameObject bt_start;
public EasyFontTextMesh money;
EasyFontTextMesh cost;
public GameObject buy;
EasyFontTextMesh nom;
EasyFontTextMesh speed;
public string level;
GameObject image;
public GameObject Base;
public GameObject Cam_pivot;
public GameObject car;
public GameObject pos;
public GameObject temp_car;


/// <summary>
/// Touches are ignored while this is false; hot sets it back at once after a page change, and wait
/// sets it after one second.
/// </summary>
public bool ready = true;
/// <summary>
/// When false, wait2 builds no button grids.
/// </summary>
public bool create = true;
	
	// Use this for initialization
	void Start () {
	money.Text = GameManager.me.money.ToString();
	// Spawns the car at index incar; the Buy branch destroys this instance and spawns the newly
	// bought car in its place.
	temp_car = Instantiate(GameManager.me.car[GameManager.me.incar].iam , pos.transform.position ,Quaternion.identity) as GameObject;
	StartCoroutine(wait());
	StartCoroutine(wait2());
	}
	
	IEnumerator wait2(){
	yield return new WaitForSeconds (0.01f);
		if(create){
		// Two grids of ten buttons, numbered 1 to 10 and 11 to 20, with origins 90 units apart
		// (-30 and 60), the same step hot uses for the camera.
		createGridMenu(14f, 15f, 5f, 10f, -30f, 21f, 0);
		createGridMenu(14f, 15f, 5f, 10f, 60f, 21f, 10);
		}
		}
	

		
		void LateUpdate () {    
		if(!ready){
		}

		// The buy button shows while money is at least page × 10000.
		if((page)*10000 <= GameManager.me.money){buy.SetActive(true);} else {buy.SetActive(false);}
		}


/// <summary>
/// Lays out nbBt buttons in rows of nbCol columns from (bx, by), going right by largeurBT and down
/// by hauteurBT; i/x is integer division. Example: with 5 columns, i = 7 is column 2, row 1, so px
/// = bx + 2·largeurBT and py = by − hauteurBT. Each button and its label get the number i + 1 +
/// page.
/// </summary>
void createGridMenu(float largeurBT, float hauteurBT, float nbCol, float nbBt, float bx, float by,float page){

	    // int.Parse throws if nbCol's text is not a whole number.
	    int x = int.Parse(nbCol.ToString());

	    for (int i = 0; i < nbBt; ++i) {
		float px = bx+largeurBT*(0+(i%x));
		float py =  by-hauteurBT*(i/x);
			
	    GameObject temp;
	    temp =  Instantiate(Resources.Load("BtContainer"), new Vector3(px, py, 0f),Quaternion.identity) as GameObject;

	    string recup;
	    float number = i + 1+ page;
	    recup = number.ToString();
	    temp.name = recup;

	    TextMesh[] childrenRenderers = temp.GetComponentsInChildren<TextMesh>();
		TextMesh mesh = null;
		foreach (TextMesh t in childrenRenderers) {
		if(t.gameObject.name.Contains("A_LevelText")){
		mesh = t;
		}
		}


		// This path lookup relies on the button having just been renamed to recup.
		GameObject bt = GameObject.Find(recup+"/Locked");
		bt.SetActive(false);
		mesh.gameObject.SetActive(true);
		
		

		GameObject btbase = GameObject.Find(recup+"/BtBase");
		btbase.name = recup;
		mesh.text = (i+1+ page).ToString();

	    }
	    
	    }
	    
	    void On_SwipeEnd(Gesture gesture)
  {
 
	    
  }




void On_TouchStart(Gesture gesture)
  {
	
    if (gesture.pickObject != null && ready) 
    {
    Debug.Log("Gesture"+gesture.pickObject);
	    if (gesture.pickObject.name == "droite") {
	
		page +=1;
		
		ready = false;
		hot();
		
	    } else if (gesture.pickObject.name == "gauche") {
		page -=1;
		
		ready = false;
		hot();
		
	     } else if (gesture.pickObject.name == "BuyAll") {
		Debug.Log("J'achete Tous ce qui bouge");

    	} else if (gesture.pickObject.name == "Buy") {
    	if(son != null){
    	son.Play();
    	}
		// This buys the car at index page, if not owned yet, for page × 10000 (the price the button
		// shows for), then makes it the current car with a random material.
		if(!GameManager.me.car[page].igot){
		GameManager.me.car[page].igot = true;
		GameManager.me.money -= page * 10000;
		GameManager.me.incar = page;
		// With int bounds the upper value is excluded, so inmat is 0 to 9.
		GameManager.me.inmat = UnityEngine.Random.Range(0, 10);
		money.Text = GameManager.me.money.ToString();
		
		if(temp_car != null){
		Destroy(temp_car);}
		temp_car = Instantiate(GameManager.me.car[page].iam , pos.transform.position ,Quaternion.identity) as GameObject;
		}

    	} else if (gesture.pickObject.name == "Start") {
    	if(son != null){
    	son.Play();}
		Application.LoadLevel( ""+level );
    }else {
    Debug.Log("J'ai cliqué on sais pas ou");

		}
		}
}
public void unibill(){
if(son != null){
    	son.Play();}
}
	/// <summary>
	/// Example: page 2 puts the camera at x = 180, keeping its y and z.
	/// </summary>
	void hot(){
		// The grids are 90 units apart.
		Vector3 p = Camera.main.transform.position;
		Camera.main.transform.position = new Vector3(page * 90f, p.y, p.z);
		readybis();
}
void readybis(){
		Debug.Log("read");
		ready = true;
		}
		
		IEnumerator wait(){
		
		yield return new WaitForSeconds(1f);
		ready = true;
		} 
}
