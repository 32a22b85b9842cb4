// Stand-in for the Unity engine (not the engine): the components that the scripts use, sprites,
// textures, texts, colliders, animators, sound, the camera and the screen. Nothing is drawn or
// heard: the start prints what would be seen, and sounds print their clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Bounds bounds { get; private set; }

		/// <summary>
		/// At Unity's default of 100 pixels a world unit; the sprite takes the texture's name.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.name = texture.name;
			sprite.bounds = new Bounds { size = new Vector3(rect.width / 100f, rect.height / 100f, 0) };
			return sprite;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class GUIText : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Collider2D : Component
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Physics2D
	{
		/// <summary>
		/// The first box collider, on an object active in hierarchy, whose box holds the point.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (GameObject obj in Engine.objects)
			{
				BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
				if (box == null || !obj.activeInHierarchy) { continue; }
				Vector3 centre = obj.transform.position;
				float halfWidth = box.size.x * obj.transform.localScale.x / 2;
				float halfHeight = box.size.y * obj.transform.localScale.y / 2;
				if (Math.Abs(point.x - centre.x) <= halfWidth && Math.Abs(point.y - centre.y) <= halfHeight) { return box; }
			}
			return null;
		}
	}

	public class Animator : Component
	{
		private readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			return clip;
		}
	}

	public class AudioSource : Component
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute) { Console.WriteLine("sound: " + clip.name); }
		}
	}

	public static class Screen
	{
		public static int width = 600;
		public static int height = 1000;
	}

	/// <summary>
	/// An orthographic camera: it shows orthographicSize world units above and below its position,
	/// and aspect times as many beside it, over Screen.width x Screen.height pixels.
	/// </summary>
	public class Camera : Component
	{
		internal static Camera mainCamera;
		private float fixedAspect;
		public float orthographicSize = 5f;

		public Camera()
		{
			if (mainCamera == null) { mainCamera = this; }
		}

		public static Camera main { get { return mainCamera; } }

		/// <summary>
		/// Width over height: the screen's, until it is set.
		/// </summary>
		public float aspect
		{
			get { return fixedAspect > 0 ? fixedAspect : (float)Screen.width / Screen.height; }
			set { fixedAspect = value; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 eye = transform.position;
			float height = orthographicSize * 2, width = height * aspect;
			return new Vector3(eye.x + (screen.x / Screen.width - 0.5f) * width, eye.y + (screen.y / Screen.height - 0.5f) * height, eye.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 eye = transform.position;
			float height = orthographicSize * 2, width = height * aspect;
			return new Vector3(((world.x - eye.x) / width + 0.5f) * Screen.width, ((world.y - eye.y) / height + 0.5f) * Screen.height, world.z - eye.z);
		}
	}
}
