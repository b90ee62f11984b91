// Stand-in for Unity's platform, storage and media components (Application, Screen, PlayerPrefs,
// Camera, renderers, TextMesh, colliders, Light, audio, Sprite, Texture2D, ScreenCapture). Nothing is
// drawn or heard: components hold their state, and sounds and outside calls print one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class Application
	{
		static string _persistentDataPath;

		public static bool isEditor => false;

		/// <summary>Set by the host; false by default.</summary>
		public static bool isMobilePlatform { get; set; }

		public static string persistentDataPath
		{
			get => _persistentDataPath ??= Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "standin-persistent-data")).FullName;
			set => _persistentDataPath = value;
		}

		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);

		public static void Quit() => Console.WriteLine("Application.Quit");
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T stored ? stored : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>
		/// Takes the first enabled camera on an active object, whatever its tag, while Unity's
		/// Camera.main returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Camera>().FirstOrDefault(c => c.enabled);

		/// <summary>Orthographic: the screen's centre is the camera, its height 2 x orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			var unitsPerPixel = 2 * orthographicSize / Screen.height;
			var centre = transform.position;
			return new Vector3(centre.x + (point.x - Screen.width / 2f) * unitsPerPixel, centre.y + (point.y - Screen.height / 2f) * unitsPerPixel, centre.z + point.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public sealed class MeshRenderer : Renderer
	{
		public string sortingLayerName { get; set; }
		public int sortingOrder { get; set; }
	}

	public sealed class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; }
	}

	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1;
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1;

		public void PlayOneShot(AudioClip clip)
		{
			if (clip) Console.WriteLine("AudioSource.PlayOneShot " + clip.name);
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		/// <summary>
		/// The rect and pivot are ignored here, and the sprite keeps only the texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	public enum TextureFormat
	{
		RGB24,
	}

	/// <summary>Blank RGB pixels; there is no screen for ReadPixels to read.</summary>
	public sealed class Texture2D : Object
	{
		readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			using (var png = new MemoryStream())
			{
				new ImageWriter().WritePng(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png);
				return png.ToArray();
			}
		}
	}

	public static class ScreenCapture
	{
		public static void CaptureScreenshot(string filename) =>
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
	}
}
