// Stand-in for the Unity engine's value types, assets and components that the scripts use. They keep
// what the scripts set and what the host prints: torque, audio, sprites; nothing is simulated.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		/// <summary>
		/// Gives "at x,y size wxh", unlike Unity's Rect.ToString, which lists labelled fields in
		/// parentheses.
		/// </summary>
		public override string ToString() { return "at " + x + "," + y + " size " + width + "x" + height; }
	}

	public enum KeyCode { B, D, N, P, S, W, Escape }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Texture : Object { public int width, height; }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Camera : Behaviour
	{
		/// <summary>The Camera of the first active object tagged MainCamera.</summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>The host's record: all torque added so far.</summary>
		internal float torque;
		/// <summary>
		/// This stub only adds the amount to a running total and nothing turns, unlike Unity, where
		/// AddTorque changes the body's angular velocity.
		/// </summary>
		public void AddTorque(float amount) { torque += amount; }
	}

	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		internal Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public AudioClip clip;
		/// <summary>The host's record: whether it plays, and how many plays were started.</summary>
		public bool isPlaying { get; private set; }
		internal int plays;
		public void Play() { isPlaying = true; plays++; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// This stub overwrites clip with the one-shot clip and counts a play, unlike Unity, whose
		/// PlayOneShot leaves the clip property as it was.
		/// </summary>
		public void PlayOneShot(AudioClip one) { clip = one; plays++; }
	}

	public class SpriteRenderer : Component { public Sprite sprite; }
	public class WheelJoint2D : Component { public Vector2 anchor; }
	public class GUIText : Behaviour { public string text; }
}
