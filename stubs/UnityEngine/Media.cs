// Stand-in for Unity's engine (UnityEngine): renderers, audio sources timed in game time, and named animation states.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material[] materials = { new Material() };

		public Material material
		{
			// Hands back materials[0] itself, so a color change made through it reaches every user
			// of that Material. Unity's Renderer.material instead gives the renderer its own copy
			// the first time it is read.
			get { return materials[0]; }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startedAt;
		float startOffset;
		float oneShotsEnd;

		public float time
		{
			// Counts game time since the start of play. Unlike Unity, it does not wrap back to
			// zero when a looping clip repeats, so on a loop it keeps growing past clip.length.
			get { return playing && clip != null ? Mathf.Max(0, Time.time - startedAt) : startOffset; }
			set
			{
				if (playing)
					startedAt = Time.time - value;
				else
					startOffset = value;
			}
		}

		public bool isPlaying
		{
			get
			{
				bool main = playing && clip != null && (loop || Time.time - startedAt < clip.length);
				return main || Time.time < oneShotsEnd;
			}
		}

		public void Play()
		{
			PlayDelayed(0);
		}

		// The delay is in samples at 44.1 kHz.
		public void Play(ulong delay)
		{
			PlayDelayed(delay / 44100f);
		}

		public void PlayDelayed(float delay)
		{
			playing = clip != null;
			startedAt = Time.time + delay - startOffset;
			startOffset = 0;
			if (clip != null)
				Engine.Trace("sound", clip.name);
		}

		/// <summary>
		/// volumeScale is ignored here. In Unity it scales the volume of this one-shot.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1)
		{
			if (oneShot == null)
				return;
			oneShotsEnd = Mathf.Max(oneShotsEnd, Time.time + oneShot.length);
			Engine.Trace("sound", oneShot.name);
		}

		public void Stop()
		{
			playing = false;
			oneShotsEnd = 0;
		}
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float time;
		public float length;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		bool autoStarted;

		public AnimationState this[string name]
		{
			get { return states.TryGetValue(name, out AnimationState s) ? s : null; }
		}

		public void AddClip(AnimationClip newClip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = newClip.length };
			if (clip == null)
				clip = newClip;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return states.Values.GetEnumerator();
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
				return false;
			foreach (AnimationState other in states.Values)
				if (other != s)
					other.enabled = false;
			s.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.enabled = false;
				s.time = 0;
			}
		}

		internal override void Tick()
		{
			if (!enabled)
				return;
			if (!autoStarted)
				Play();
			autoStarted = true;
			foreach (AnimationState s in states.Values)
			{
				if (!s.enabled)
					continue;
				s.time += Time.deltaTime * s.speed;
				if (s.time > s.length || s.time < 0)
				{
					s.time = 0;
					s.enabled = false;
				}
			}
		}
	}
}
