using UnityEngine;

public class flechelook : MonoBehaviour {
					public GameObject obj;
	// Use this for initialization
	void Start () {
		}
		
	// Update is called once per frame
	void LateUpdate () {
		// The target is searched for by the Finish tag only while none is held, so a missing
		// target is retried each frame.
		if(obj == null){
		obj = GameObject.FindGameObjectWithTag ( "Finish" );
		}
		
			if(obj != null){
			// Using this object's own height keeps the arrow level and turns it only around the
			// vertical axis.
			Vector3 objet = new Vector3(obj.transform.position.x, this.transform.position.y, obj.transform.position.z);
			this.transform.LookAt(objet);
			}
		
	}
}
