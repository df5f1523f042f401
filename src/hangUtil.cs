using UnityEngine;

public class hangUtil : MonoBehaviour {

	Quaternion initialRot;
	// Use this for initialization
	void Start () {
		initialRot = transform.rotation;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(transform.rotation != initialRot)
		{
			transform.rotation = initialRot;
		}
	}
}
