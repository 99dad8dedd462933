/*
 * Builds a level-select map: shortly after start it spawns ten grids of ten buttons from the
 * bouton prefab under Map, numbered 1 to 100, one grid every 10 units along x. Swipes set the
 * camera to page × 10, while the droite and gauche buttons nudge it 10 units and block input for
 * one second. Any other picked object is read as a level number, stored in GameManager.me.inlevel,
 * and the city scene is loaded. LateUpdate shows or hides the arrows from page and pagecount.
 */
using System.Collections;
using UnityEngine;

public class MenuMap : MonoBehaviour {
	public int page;
	public int pagecount;
	public GameObject bt_droite;
	public GameObject bt_gauche;
	public AudioSource son;
	GameObject BuyAll;
	GameObject bt_start;
	public EasyFontTextMesh txt;
	GameObject image;
	public float largeurBT;
	public float hauteurBT;
	public float nbCol;
	public float nbBt;
	public float bx;
	public float by;
	public GameObject bouton;
	public GameObject Map;
	public bool ihave_select;

public bool ready = true;
public bool create = true;
	
	// Use this for initialization
	IEnumerator Start () {
	// LateUpdate shows it again whenever page is not zero.
	bt_gauche.SetActive(false);
	// Grids are built about 0.01 seconds after start; ready is set after 0.4 seconds.
	StartCoroutine("wait2");
	yield return new WaitForSeconds(0.4f);
		ready = true;

	}
	
	IEnumerator wait2(){
	yield return new WaitForSeconds (0.01f);
		if(create){
		// Each call adds buttons numbered page + 1 to page + 10 at an origin 10 units right of the
		// previous one, so button 23 is in the third grid.
		createGridMenu(2f, 1.5f, 5f, 10f, -4f, 1f, 0);
		createGridMenu(2f, 1.5f, 5f, 10f, 6f, 1f, 10);
		createGridMenu(2f, 1.5f, 5f, 10f, 16f, 1f, 20);
		createGridMenu(2f, 1.5f, 5f, 10f, 26f, 1f, 30);
		createGridMenu(2f, 1.5f, 5f, 10f, 36f, 1f, 40);
		createGridMenu(2f, 1.5f, 5f, 10f, 46f, 1f, 50);
		createGridMenu(2f, 1.5f, 5f, 10f, 56f, 1f, 60);
		createGridMenu(2f, 1.5f, 5f, 10f, 66f, 1f, 70);
		createGridMenu(2f, 1.5f, 5f, 10f, 76f, 1f, 80);
		createGridMenu(2f, 1.5f, 5f, 10f, 86f, 1f, 90);
		}
		}
	

		
		void LateUpdate () {    
		
		if(page != 0){bt_gauche.SetActive(true);} else {bt_gauche.SetActive(false);} 
		if(pagecount <= page){bt_droite.SetActive(false);} else {bt_droite.SetActive(true);} 
		}


/// <summary>
/// Example: with largeurBT 2, hauteurBT 1.5 and 5 columns, button i = 6 sits at (bx + 2, by − 1.5).
/// </summary>
void createGridMenu(float largeurBT, float hauteurBT, float nbCol, float nbBt, float bx, float by,float page){

	    int x = int.Parse(nbCol.ToString());

	    for (int i = 0; i < nbBt; ++i) {
		float px = bx+largeurBT*(0+(i%x));
		float py =  by-hauteurBT*(i/x);
			
	    GameObject temp;
	    temp =  Instantiate(this.bouton, new Vector3(px, py, 0f),Quaternion.identity) as GameObject;

	    string recup;
	    float number = i + 1+ page;
	    recup = number.ToString();
	    temp.name = recup;


	    // Parenting under Map means hiding Map hides every button.
	    temp.transform.parent = Map.transform;
		}
	   }
	    
    void On_SwipeEnd(Gesture gesture)
  	{
  	if (ready) {
 Debug.Log(""+gesture.swipe);
 	    // A left swipe goes to the next page and a right swipe to the previous, bounded by
 	    // pagecount and 0.
 	    if (gesture.swipe.ToString() == "Left") {
		if(page != pagecount){
		 	page += 1;
		
			ready = false;
			hot();
		}
	}
	else if (gesture.swipe.ToString() == "Right") {
		if(page != 0){
		page -= 1;
	
		ready = false;
		hot();
	}
	}

	}
	} 
	

void On_TouchStart(Gesture gesture){
    if (gesture.pickObject != null && ready){ 
	    if (gesture.pickObject.name == "droite") {
	
		// This path moves the camera by a relative 10 units instead of setting it from page, and
		// wait holds ready false for one second.
		hot_cam(10.0f);
		StartCoroutine("wait");
		page +=1;
	
	    } else if (gesture.pickObject.name == "gauche") {
		hot_cam_gauche(10.0f);
		StartCoroutine("wait");
		page -=1;

	

	     } else  {
	    Map.SetActive(false);
	    txt.Text = "Loading";
	    // The picked name must parse as an integer, or int.Parse throws before the scene loads.
	    GameManager.me.inlevel = int.Parse(gesture.pickObject.name);
	    Application.LoadLevel( "city");
		}
    }

}
	void hot(){
		// The camera comes to the page: the grids are 10 units apart.
		Vector3 p = Camera.main.transform.position;
		// Example: page 3 puts the camera at x = 30.
		Camera.main.transform.position = new Vector3(page * 10f, p.y, p.z);
		readybis();
}
void hot_cam(float plus){
		Camera.main.transform.position += new Vector3(plus, 0f, 0f);
}
void hot_cam_gauche(float plus){
		Debug.Log("read");
		Camera.main.transform.position -= new Vector3(plus, 0f, 0f);
		}
		
void readybis(){
		Debug.Log("read");
		ready = true;
		}
		
	IEnumerator wait(){
		ready = false;
		yield return new WaitForSeconds(1.0f);
		ready = true;
		} 
}
