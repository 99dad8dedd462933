// Stand-in for the touch-gesture library's Gesture: the host sends it with On_TouchStart and On_SwipeEnd.
using UnityEngine;

public enum SwipeDirection { None, Left, Right, Up, Down }

public class Gesture {
	public GameObject pickObject;
	public SwipeDirection swipe;
}
