// Stand-in for the Unity engine (not Unity's code): assets as blank named placeholders, sound
// written to the console, and the renderer, light, rigidbody and collision data the scripts touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public Texture(string name) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class GUIStyle { }

	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material { mainTexture = material.mainTexture, mainTextureOffset = material.mainTextureOffset };
			return copy;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	[Flags]
	public enum RigidbodyConstraints { FreezePositionX = 2, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject { get; private set; }
		public ContactPoint[] contacts { get; private set; }

		internal Collision(GameObject other, Vector3 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint { point = point } };
		}
	}

	public static class AudioListener
	{
		static bool paused;
		public static bool pause
		{
			get { return paused; }
			set
			{
				if (paused != value) Engine.Output(value ? "[audio] all sound paused" : "[audio] sound resumed");
				paused = value;
			}
		}
		internal static void Reset() { paused = false; }
	}

	// Writes what is heard: a change of state of a source, and a one-shot sound unless the same
	// clip also sounded the frame before; a clip shot again every frame is written once more, as
	// copies stacking over each other.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, minDistance = 1;
		public bool loop;
		public int priority = 128;
		public bool isPlaying { get; private set; }
		readonly Dictionary<AudioClip, int> lastShot = new Dictionary<AudioClip, int>();
		readonly HashSet<AudioClip> stacking = new HashSet<AudioClip>();

		public void Play()
		{
			if (!isPlaying) Say("plays", clip);
			isPlaying = true;
		}

		public void Stop()
		{
			if (isPlaying) Say("stops", clip);
			isPlaying = false;
		}

		public void Pause()
		{
			if (isPlaying) Say("pauses", clip);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip shot, float volumeScale)
		{
			if (shot == null || AudioListener.pause) return;
			int last;
			if (!lastShot.TryGetValue(shot, out last) || last < Time.frameCount - 1)
			{
				Say("sounds", shot);
				stacking.Remove(shot);
			}
			else if (stacking.Add(shot)) Say("stacks copies of", shot);
			lastShot[shot] = Time.frameCount;
		}

		void Say(string what, AudioClip sound)
		{
			Engine.Output("[audio] " + name + " " + what + " " + (sound == null ? "nothing" : sound.name));
		}
	}
}
