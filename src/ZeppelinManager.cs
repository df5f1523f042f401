using System.Collections;
using UnityEngine;

// On the zeppelin sprite: after the zeppelin button it flies off, fades out and goes back to the menu.
public class ZeppelinManager : MonoBehaviour {

	private const float flyTime = 1.5f;
	private Vector3 flyVelocity = new Vector3(150, 400, 0);	// local units per second

	private bool _started = false;

	public void StartFade()
	{
		if(_started)
			return;
		_started = true;
		StartCoroutine("FlyOffRoutine");
	}

	IEnumerator FlyOffRoutine()
	{
		UISprite sprite = GetComponent<UISprite>();
		float startAlpha = sprite.alpha;
		float t = 0;
		while(t < flyTime)
		{
			t += Time.deltaTime;
			transform.localPosition += flyVelocity * Time.deltaTime;
			sprite.alpha = startAlpha * Mathf.Clamp01(1 - t / flyTime);
			yield return 0;
		}
		Application.LoadLevel("MainMenu");
	}
}
