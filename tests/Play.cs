/*
 * Runs the game's scenes inside the test process by driving Engine one frame at a time. The static
 * constructor starts a local HTTP server on a free port and makes it the default proxy, so web
 * requests from the game are answered by it. Start resets the engine, captures console output and
 * marks where this test's site traffic begins. The other helpers find objects, step frames and
 * locate GUI items. Every test calls Start or StartGame first, and tests run one at a time because
 * all of this state is static.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes in this process, as the example's commands would, with the site stand-in
// for member 42 "pilot" reached through the proxy setting.
static class Play
{
	public static StringWriter output;
	public static StringWriter log;
	/// <summary>
	/// Collects everything the server writes, across all tests; it is never cleared, so Posts reads
	/// it from an offset.
	/// </summary>
	static readonly StringWriter site = new StringWriter();
	/// <summary>
	/// The length of the site text when the current test called Start.
	/// </summary>
	static int postsFrom;

	static Play()
	{
		// Port 0 makes the OS pick a free port; the probe is stopped so that the listener can take
		// that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = ArcadeSite.Listen(port);
		// The writer is synchronized because the server thread writes to it while tests read it;
		// as a background thread, the server does not keep the process alive.
		new Thread(() => ArcadeSite.Serve(listener, "42", "pilot", TextWriter.Synchronized(site))) { IsBackground = true }.Start();
		// Routes HttpClient requests through the local listener, whatever host they name.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	/// <summary>
	/// If the site text held 30 characters at Start and holds 70 now, only the last 40 are
	/// returned.
	/// </summary>
	public static string Posts { get { return site.ToString().Substring(postsFrom); } }

	public static void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		output = new StringWriter();
		Console.SetOut(output);
		// Error output is kept apart from the normal output so tests can search it for exceptions.
		Console.SetError(log = new StringWriter());
		postsFrom = site.ToString().Length;
		Engine.Load(scene);
		// One frame runs after loading, so the scene has gone through its first frame before the
		// test looks at it.
		Engine.Frame();
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	public static T On<T>(string name) where T : Component
	{
		return GameObject.Find(name).transform.GetComponent<T>();
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	public static void Until(Func<bool> done, int maxFrames = 5000)
	{
		// Stops as soon as the condition holds or the frame limit is reached, so a condition that
		// is already true costs no frames.
		for (int i = 0; i < maxFrames && !done(); i++)
			Engine.Frame();
		// The condition is checked once more, and the test fails if the limit ran out first.
		Assert.True(done());
	}

	public static GUIItem At(float x, float y)
	{
		// If several items share that position, the last one in the list is used; if none does,
		// Last throws.
		return Engine.gui.Last(i => i.rect.x == x && i.rect.y == y);
	}

	public static GUIItem Image(string name)
	{
		// Single also fails the test if the image is missing or appears more than once.
		return Engine.gui.Single(i => i.image == name);
	}

	public static void Click(string button)
	{
		GUIItem item = Engine.gui.First(i => i.button && i.text == button);
		// The click lands one unit inside the button's top-left corner, and the next frame handles
		// it.
		Engine.click = new Vector2(item.rect.x + 1, item.rect.y + 1);
		Engine.Frame();
	}

	public static void Press(string name)
	{
		Engine.Press(GameObject.Find(name));
	}

	// From the start menu into the game scene.
	public static GameController StartGame()
	{
		Start("startScene");
		Click("PLAY");
		// Clicking PLAY loads the game scene; this extra frame lets it run before the controller
		// is looked up.
		Engine.Frame();
		return Find<GameController>();
	}
}
