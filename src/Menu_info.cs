/*
 * Sets up one level button from the number in its GameObject name. A non-zero saved score for that
 * level is shown; the button is unlocked for level 1, or when the level before has a non-zero
 * score, and otherwise shows the padlock with a blank label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_info : MonoBehaviour {
	public GameObject obj;
	public GameObject cadena;
	public Text txt_score;
	public Text txt_level;
	public bouton bouto;
	// Use this for initialization
	void Start () {
	if(GameManager.me.lvl[int.Parse(this.gameObject.name)] != 0){
		obj.SetActive(true);
		txt_score.text = GameManager.me.lvl[int.Parse(this.gameObject.name)].ToString();
	} else {
	obj.SetActive(false);txt_score.text = string. Empty;
	}

	if(int.Parse(this.gameObject.name) != 1){
	if(GameManager.me.lvl[int.Parse(this.gameObject.name)-1] != 0){
		bouto.enabled = true;
		cadena.SetActive(false);
		txt_level.text = "" +name;
	} else {bouto.enabled = false;
	cadena.SetActive(true);
	txt_level.text = ""; }
	} else {bouto.enabled = true;
		cadena.SetActive(false);
		txt_level.text = "" +name;}

	}
		
		// Update is called once per frame
		void Update () {
		
		}
}
