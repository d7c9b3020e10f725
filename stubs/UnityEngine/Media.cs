// A stand-in for the Unity engine: sound, animation and sprites. Nothing is heard or drawn; each remembers
// what it was asked to do.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		/// <summary>The stand-in's: each clip played, in order, for the example to read and clear.</summary>
		public List<AudioClip> played { get; } = new List<AudioClip> ();

		public void Play ()
		{
			played.Add (clip);
			isPlaying = true;
		}

		public void Stop () => isPlaying = false;

		public void PlayOneShot (AudioClip clip) => played.Add (clip);
	}

	public class Animator : Component
	{
		public string lastTrigger { get; private set; }

		public void SetTrigger (string name) => lastTrigger = name;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}
}
