// The host's part of each scene: what the editor would have placed in it, with blank placeholder art and sounds.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["startScene"] = StartScene;
		Engine.scenes["realstuntpilot009"] = GameScene;
		Engine.scenes["gameOverScene"] = GameOverScene;
		Engine.scenes["heli"] = HeliScene;
	}

	static T Add<T>(GameObject o) where T : Component
	{
		return (T)o.AddComponent(typeof(T));
	}

	static Texture2D Image(string name, int width, int height)
	{
		return new Texture2D(width, height) { name = name };
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static GameObject Child(GameObject parent, string name, Vector3 position)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.position = position;
		return child;
	}

	static void Ground(string tag)
	{
		BoxCollider ground = Add<BoxCollider>(new GameObject("ground"));
		ground.tag = tag;
		ground.center = new Vector3(0, -5, 0);
		ground.size = new Vector3(20000, 10, 20000);
	}

	static void MuteButton(GameObject messagee)
	{
		GameObject button = new GameObject("muteButton");
		Add<GUITexture>(button);
		GameMuteScript mute = Add<GameMuteScript>(button);
		mute.messagee = messagee;
		mute.message = "shutVolume";
		mute.normalTexture = Image("soundOn", 32, 32);
		mute.pressedTexture = Image("soundOff", 32, 32);
	}

	static void StartScene()
	{
		Add<GameGlobals>(new GameObject("GameGlobals"));
		Add<GameStartMenu>(new GameObject("menu")).backdrop = Image("startBackdrop", 640, 480);
		GameObject music = new GameObject("music");
		Add<GameStartSceneBackMusicScript>(music).backgroundSes = Clip("menuMusic");
		MuteButton(music);
	}

	static Ring AddRing(int level, Vector3 position)
	{
		GameObject o = new GameObject("ring" + level);
		o.transform.position = position;
		Ring ring = Add<Ring>(o);
		ring.level = level;
		ring.acildiSes = Clip("ringPassed");
		GameObject hoop = Child(o, "ring", position);
		Add<MeshRenderer>(hoop);
		Add<MeshCollider>(hoop);
		Add<MeshRenderer>(Child(o, "ringstar", position));
		Add<MeshRenderer>(Child(o, "takoz1", position - new Vector3(15, 0, 0)));
		Add<MeshRenderer>(Child(o, "takoz2", position + new Vector3(15, 0, 0)));
		return ring;
	}

	static void GameScene()
	{
		Ground("Untagged");
		GameObject planeObject = new GameObject("plane");
		planeObject.transform.position = new Vector3(0, 100, 0);
		Add<Rigidbody>(planeObject);
		Add<BoxCollider>(planeObject).size = new Vector3(10, 2, 8);
		PlaneSim plane = Add<PlaneSim>(planeObject);

		// Every third level lies straight ahead of the start, the others off to the right or the left.
		Ring[] rings = new Ring[18];
		for (int level = 1; level <= 18; level++)
			rings[level - 1] = AddRing(level, new Vector3(new float[] { -300, 0, 300 }[level % 3], 100, 200 + 10 * level));

		GameObject hudObject = new GameObject("hud");
		GameHud hud = Add<GameHud>(hudObject);
		hud.gameConsoleImage = Image("console", 640, 60);
		hud.gameOverImage = Image("gameOver", 300, 100);
		hud.levelPassedImage = Image("levelPassed", 300, 100);
		hud.gameFinishedImage = Image("gameFinished", 300, 100);

		GameController controller = Add<GameController>(new GameObject("controller"));
		controller.ringlist = rings;
		controller.levelPassSes = Clip("levelPassed");
		controller.backgroundSes = Clip("gameMusic");

		GameRadarScript radar = Add<GameRadarScript>(new GameObject("radar"));
		radar.radarImage = Image("radarArrow", 64, 64);
		radar.plane = plane;
		radar.gameController = controller;
		GameObject centre = new GameObject("centre");
		centre.transform.position = new Vector3(0, 100, 1000);
		KopyasGameRadarScript copied = Add<KopyasGameRadarScript>(new GameObject("copiedRadar"));
		copied.radarImage = Image("centreArrow", 32, 32);
		copied.plane = plane;
		copied.center = centre;

		GameObject pauseButton = new GameObject("pauseButton");
		Add<GUITexture>(pauseButton);
		GamePauseScript pause = Add<GamePauseScript>(pauseButton);
		pause.messagee = hudObject;
		pause.message = "pauseGame";
		pause.normalTexture = Image("pauseOff", 32, 32);
		pause.pressedTexture = Image("pauseOn", 32, 32);
		MuteButton(hudObject);
	}

	static void GameOverScene()
	{
		Add<GameOverScript>(new GameObject("gameOver")).backdrop = Image("gameOverBackdrop", 640, 480);
	}

	static void HeliScene()
	{
		Ground("Dusty");
		GameObject water = new GameObject("water");
		water.transform.position = new Vector3(0, 0, 40);
		Add<BoxCollider>(water).size = new Vector3(40, 1, 40);
		Add<MeshFilter>(water);
		Add<MeshRenderer>(water);
		Add<WaterSpume>(water);

		GameObject heliObject = new GameObject("helicopter");
		heliObject.transform.position = new Vector3(0, 3, 0);
		Add<AudioSource>(heliObject).clip = Clip("rotor");
		Add<BoxCollider>(heliObject).size = new Vector3(4, 3, 10);
		Heli heli = Add<Heli>(heliObject);
		heli.mainRotor = Child(heliObject, "rotor", new Vector3(0, 5, 0)).transform;
		Add<MeshRenderer>(heli.mainRotor.gameObject);
		heli.groundDustEffect = Child(heliObject, "dust", Vector3.zero).transform;
		Add<ParticleEmitter>(heli.groundDustEffect.gameObject);

		GameObject camera = new GameObject("camera");
		Add<Camera>(camera);
		Add<SmoothFollow>(camera);
		HeliCaller caller = Add<HeliCaller>(new GameObject("caller"));
		caller.heli = heli;
		caller.controls = Add<GUIText>(new GameObject("controls"));
		caller.status = Add<GUIText>(new GameObject("status"));
	}
}

// What a vehicle's caller does: sets the camera up and shows the controls once, then the status each frame.
public class HeliCaller : MonoBehaviour
{
	public Heli heli;
	public GUIText controls;
	public GUIText status;

	public void Start()
	{
		heli.SetupCamera();
		heli.GetControlString(controls);
	}

	public void Update()
	{
		heli.GetStatus(status);
	}
}
