using UnityEngine;

/// <summary>
/// On each car: player marks the player's own car.
/// </summary>
public class vehicule : MonoBehaviour {
	public bool player;
}
