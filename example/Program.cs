// The start: does the host's part (scenes, frame loop, input, the screen as text) and reads commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "startScene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("bad command '" + line + "': " + e.Message);
			}
		}
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Run(string[] words)
	{
		switch (words.Length == 0 ? string.Empty : words[0])
		{
			case "frames":
				for (int i = int.Parse(words[1]); i > 0; i--)
					Engine.Frame();
				break;
			case "axis":
				Engine.axes[words[1]] = Number(words[2]);
				break;
			case "click":
				Engine.click = new Vector2(Number(words[1]), Number(words[2]));
				break;
			case "press":
				Engine.Press(GameObject.Find(words[1]));
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName + " at " + Time.time.ToString("f2") + " s");
		foreach (GUIItem item in Engine.gui)
			Console.WriteLine((item.button ? "button " : item.image != null ? "image " + item.image + " " : "label ") + item.rect
				+ (item.image == null ? " \"" + item.text + "\"" : string.Empty) + (item.angle != 0 ? " angle " + item.angle.ToString("f1") : string.Empty));
		foreach (Component c in Engine.components.ToList())
		{
			if (c is GUIText)
				Console.WriteLine("text " + c.gameObject.name + ": " + ((GUIText)c).text.Replace("\n", " | "));
			if (c is Rigidbody)
				Console.WriteLine("body " + c.gameObject.name + " " + c.transform.position);
			if (c is MeshFilter && ((MeshFilter)c).mesh && ((MeshFilter)c).mesh.vertexCount > 0)
				Console.WriteLine("mesh " + c.gameObject.name + " " + ((MeshFilter)c).mesh.vertexCount + " vertices");
			if (c is ParticleEmitter)
				Console.WriteLine("particles " + c.gameObject.name + " " + ((ParticleEmitter)c).emitted);
		}
	}
}
