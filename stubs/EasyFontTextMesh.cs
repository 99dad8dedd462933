// Stand-in for the text-mesh font package's EasyFontTextMesh: the text it shows, no rendering.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour {
	public string Text;
}
