using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes in this process, as the example's commands would.
static class Play
{
	public static StringWriter output;

	public static void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		output = new StringWriter();
		Console.SetOut(output);
		Engine.Load(scene);
		Engine.Frame();
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static void Until(Func<bool> done, int maxFrames = 3000)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			Engine.Frame();
		Assert.True(done());
	}

	public static void Click(string button)
	{
		GUIItem item = Engine.gui.First(i => i.button && i.text == button);
		Engine.click = new Vector2(item.rect.x + 1, item.rect.y + 1);
		Engine.Frame();
	}

	// From the start menu into the game scene.
	public static GameController StartGame()
	{
		Start("startScene");
		Click("PLAY");
		Engine.Frame();
		return Find<GameController>();
	}
}
