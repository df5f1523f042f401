/*
 * FadeIn waits one frame, then lowers this renderer's alpha by 0.05 about every 0.01 s (20 steps
 * from full opacity) and destroys the object once it is transparent.
 */
using UnityEngine;
using System.Collections;

public class MainMenuFadeout : MonoBehaviour {

	public void FadeIn()
	{
		StartCoroutine("FadeInRoutine");
	}
	
	private IEnumerator FadeInRoutine()
	{
		yield return 0;
		Material m = GetComponent<Renderer>().material;
		while(m.color.a > 0.0f)
		{
			Color temp = m.color;
			temp.a -= 0.05f;
			m.color = temp;
			
			yield return new WaitForSeconds(0.01f);
		}
		Destroy(gameObject);
		yield break;
	}
}
