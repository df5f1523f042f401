/*
 * Reapplies fixed world Euler angles in each LateUpdate, after all Update calls have run.
 */
using UnityEngine;

public class ForceRotationEveryUpdate : MonoBehaviour {
	public Vector3 eulerAnglesToForce = Vector3.zero;
	void LateUpdate () {
		transform.eulerAngles = eulerAnglesToForce;
	}
}
