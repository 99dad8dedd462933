// Stand-in for the touch-controls package: ETCButton and ETCInput. No drawing; the host holds the buttons.
using System.Linq;
using UnityEngine;

public class ETCButton : MonoBehaviour {
	public Sprite normalSprite;
	public Sprite pressedSprite;
	public bool activated = true;
	public bool visible = true;
	// The frame from which the host holds the button; 0 when it is not held.
	public int held;
}

public static class ETCInput {
	static ETCButton button(string name){
		return Engine.Live().Where(g => g.name == name).Select(g => g.GetComponent<ETCButton>()).FirstOrDefault(b => b != null && b.activated);
	}
	public static bool GetButton(string name){
		ETCButton b = button(name);
		return b != null && b.held > 0 && b.held <= Engine.frame;
	}
	public static bool GetButtonDown(string name){
		ETCButton b = button(name);
		return b != null && b.held == Engine.frame;
	}
}
