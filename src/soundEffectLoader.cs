using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class soundEffectLoader : MonoBehaviour {

	public void LoadClip(string path)
	{
		GetComponent<AudioSource>().clip = Resources.Load("sfx/" + staticsManager.SelectedLanguage + "/" + path, typeof(AudioClip)) as AudioClip;
	}

	// Plays the clip and returns its length in seconds (0 without a clip).
	public float Play()
	{
		AudioSource source = GetComponent<AudioSource>();
		if(source.clip == null)
			return 0;
		source.Play();
		return source.clip.length;
	}

	public void Stop()
	{
		GetComponent<AudioSource>().Stop();
	}
}
