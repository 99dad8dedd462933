using System.Collections;
using UnityEngine;

public class menuboost : MonoBehaviour {
public int page;
public int pagecount;
GameObject bt_droite;
GameObject bt_gauche;
GameObject bt_start;
EasyFontTextMesh money;
EasyFontTextMesh cost;
EasyFontTextMesh buy;
EasyFontTextMesh nom;
EasyFontTextMesh speed;
GameObject image;
public AudioSource son;
public string level;
public EasyFontTextMesh txt;
public bool ready = true;
public bool create = true;


	IEnumerator Start () {
		GameManager.me.stuff [0].level = GameManager.me.car [GameManager.me.incar].atk;
		GameManager.me.stuff [1].level = GameManager.me.car [GameManager.me.incar].def;
		GameManager.me.stuff [2].level = GameManager.me.car [GameManager.me.incar].level;
		GameManager.me.stuff [3].level = GameManager.me.car [GameManager.me.incar].nitro;

		// This local is used instead of the money field.
		EasyFontTextMesh money = GameObject.Find("cash").GetComponent<EasyFontTextMesh>();
			money.Text = "" +GameManager.me.money ;
			

		for(int i = 0; i <= 3;i++){
			EasyFontTextMesh txt = GameObject.Find("info"+i).GetComponent<EasyFontTextMesh>();
			string temp = string.Empty;



			// The bar has level + 2 characters: level 0 shows II and level 8 shows ten.
			for(int j = 0; j <= GameManager.me.stuff[i].level+1; j++){
			temp += "I";
			}
			txt.Text = temp;

		}
		yield return new WaitForSeconds(0.5f);
		ready = true;
		
		}
		
		void LateUpdate () {    
		if(!ready){
		}}


void createGridMenu(float largeurBT, float hauteurBT, float nbCol, float nbBt, float bx, float by,float page){
}

void On_SwipeEnd(Gesture gesture){
}

/// <summary>
/// Upgrades slot index when money covers cost × (level + 1) and level is not 8. Example: cost 500
/// at level 2 spends 1500 and raises the level to 3. The money text and the car's four stats are
/// written even when nothing is bought.
/// </summary>
void refresh(int index){
Debug.Log(GameManager.me.incar +"refresh " +index );
if(GameManager.me.money >= GameManager.me.stuff[index].cost * (GameManager.me.stuff[index].level + 1) && GameManager.me.stuff[index].level != 8){
GameManager.me.money -= GameManager.me.stuff[index].cost * (GameManager.me.stuff[index].level + 1);
			GameManager.me.stuff[index].level += 1;
			EasyFontTextMesh txt = GameObject.Find("info"+index).GetComponent<EasyFontTextMesh>();
			string temp = string.Empty;
			for(int j = 0; j <= GameManager.me.stuff[index].level+1; j++){
			temp += "I";
			}
			txt.Text = temp;
			}
			EasyFontTextMesh money = GameObject.Find("cash").GetComponent<EasyFontTextMesh>();
			// Unlike Start, this text has a $ suffix.
			money.Text = "" +GameManager.me.money + "$";

			// Slot order 0 to 3 must match atk, def, level and nitro, as in Start.
			GameManager.me.car[GameManager.me.incar].atk =  GameManager.me.stuff[0].level;
			GameManager.me.car[GameManager.me.incar].def = GameManager.me.stuff[1].level ;
			GameManager.me.car[GameManager.me.incar].level = GameManager.me.stuff[2].level ;
			GameManager.me.car[GameManager.me.incar].nitro = GameManager.me.stuff[3].level ;
			}

void On_TouchStart(Gesture gesture){
	Debug.Log(" pick ");
    if (gesture.pickObject != null && ready) {
    Debug.Log(" pick "+gesture.pickObject.name);
		// Names 0 to 7 all go to refresh, but only 0 to 4 play the sound; stuff needs an entry for
		// each index tapped.
		if (gesture.pickObject.name == "0") {
		refresh(int.Parse(gesture.pickObject.name));
		if(son != null){
		son.Play();}
		
		} else if (gesture.pickObject.name == "1") {
		refresh(int.Parse(gesture.pickObject.name));
		if(son != null){
		son.Play();}
		

		} else if (gesture.pickObject.name == "2") {
		refresh(int.Parse(gesture.pickObject.name));
		if(son != null){
		son.Play();}
		

		} else if (gesture.pickObject.name == "3") {
		refresh(int.Parse(gesture.pickObject.name));
		if(son != null){
		son.Play();}
		

		} else if (gesture.pickObject.name == "4") {
		refresh(int.Parse(gesture.pickObject.name));
		if(son != null){
		son.Play();}
		

		} else if (gesture.pickObject.name == "5") {
		refresh(int.Parse(gesture.pickObject.name));

		} else if (gesture.pickObject.name == "6") {
		refresh(int.Parse(gesture.pickObject.name));

		} else if (gesture.pickObject.name == "7") {
		refresh(int.Parse(gesture.pickObject.name));

		} else if (gesture.pickObject.name == "droite") {
		page +=1;

		// hot sets ready back to true at once, and a page change moves nothing else on this
		// screen.
		ready = false;
		hot();

		} else if (gesture.pickObject.name == "gauche") {
		page -=1;
	
		ready = false;
		hot();
	
    	} else if (gesture.pickObject.name == "buy") {
		// A car is only bought here in the CarSelect scene, once, and only when money covers its
		// cost.
		if(Application.loadedLevelName == "CarSelect" && !GameManager.me.car[page].igot && GameManager.me.money >= GameManager.me.car[page].cost){
		GameManager.me.car[page].igot = true;
		GameManager.me.money -= GameManager.me.car[page].cost;
		} else {
		}

    	} else if (gesture.pickObject.name == "readybt") {
		if(son != null){
		son.Play();}
		txt.Text = "Loading";
		Application.LoadLevel( ""+level );
		}
		}

}
void hot(){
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
