// Stand-in of the engine: time, input, log, sound, levels, rendering and the web, each as plain as the scripts allow.
// Sounds, opened URLs and level loads are written to standard output; the log goes to standard error.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input
	{
		public static float GetAxis(string axisName)
		{
			float value;
			return Engine.axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("load " + name);
			Engine.levelToLoad = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static bool fog;
		public static float fogDensity;
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;

		public void Play()
		{
			Console.WriteLine("play " + (clip ? clip.name : string.Empty));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("play " + (clip ? clip.name : string.Empty));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }
	}

	public class Material : Object
	{
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];

		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			colors = new Color[0];
			uv = new Vector2[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		public Vector3 worldVelocity;
		public int emitted;

		public void Emit()
		{
			emitted += (int)Random.Range(minEmission, maxEmission);
		}
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}
	}

	// The real request, made at once: a GET, or a POST of the form's fields. The http_proxy setting is honoured.
	public class WWW
	{
		public readonly bool isDone = true;
		public readonly string data = string.Empty;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
					if (response.IsSuccessStatusCode)
						data = response.Content.ReadAsStringAsync().Result;
				}
			}
			catch (AggregateException e)
			{
				Debug.Log("WWW " + url + ": " + e.InnerException.Message);
			}
		}
	}
}
