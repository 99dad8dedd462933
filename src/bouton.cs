using UnityEngine;

/// <summary>
/// On each level button: enabled on open levels, disabled on locked ones.
/// </summary>
public class bouton : MonoBehaviour {
}
