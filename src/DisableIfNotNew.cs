/*
 * Destroys its own object on Awake whenever the saved isGame7New flag reads false.
 */
using UnityEngine;

public class DisableIfNotNew : MonoBehaviour {

	void Awake()
	{
        if (!BabyAdsManager.isGame7New)
        {
        Destroy(this.gameObject);
        }
	}
}
