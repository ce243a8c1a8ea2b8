// The host that does the engine's part: it builds the game's scenes in code, setting the scripts'
// fields as the editor's scene files would, reads typed commands and runs the frames through the
// engine stand-in. Textures, styles and sounds are blank placeholders named after their fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the whole session from standard input: each line goes to Game.Do until input ends, so
/// frames advance only when a frames command asks for them.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Set before anything reads PlayerPrefs, because the values are loaded from this file on
		// first use; they are written back only after input ends, so a session that is killed
		// keeps nothing.
		PlayerPrefs.FilePath = "PlayerPrefs.txt";
		// The word links anywhere among the arguments picks the main menu that has the rate and
		// more-apps links.
		Game.Start(args.Contains("links"));
		string line;
		while ((line = Console.ReadLine()) != null) Game.Do(line);
		PlayerPrefs.Save();
	}
}

public static class Game
{
	static bool links;
	static GameObject environment, skidMark;
	/// <summary>
	/// Keyed by finger id, and sorted so the touches handed to the engine come in id order; an
	/// entry stays until a frame has passed with it Ended.
	/// </summary>
	static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();

	/// <summary>Registers the scenes in build order and loads the first, Splash.</summary>
	public static void Start(bool withLinks)
	{
		links = withLinks;
		Screen.width = 960;
		Screen.height = 640;
		environment = new GameObject("Environment");
		Engine.Prefab(environment);
		// The turntable goes into the engine's object list, but its parent is not live, so it
		// stays inactive and its script gets no Awake until Instantiate copies the environment.
		Child("Turntable", environment).AddComponent(typeof(RotatorLorvonia));
		skidMark = new GameObject("SkidMark");
		Engine.Prefab(skidMark);
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("LevelsMenu", LevelsMenu);
		for (int i = 1; i <= 12; i++)
		{
			// A fresh copy for each pass: the lambda captures this variable, whereas capturing i
			// would build Level13 for every scene once the loop ends.
			int n = i;
			Engine.AddScene("Level" + n, () => Level(n));
		}
		// Build order gives Splash index 0, MainMenu 1, LevelsMenu 2 and LevelN index N + 2; this
		// load happens at once, not at the end of a frame.
		Engine.Load(0);
	}

	static void Splash()
	{
		Add<Splash>(new GameObject("Splash"));
		GameObject audio = new GameObject("AudioManager");
		AudioManager manager = Add<AudioManager>(audio);
		// Every public AudioSource field gets its own child object, named after the field.
		foreach (var field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			field.SetValue(manager, Child(field.Name, audio).AddComponent(typeof(AudioSource)));
		LevelsManager levels = Add<LevelsManager>(new GameObject("LevelsManager"));
		levels.MainMenuSceneName = "MainMenu";
		levels.LevelsMenuSceneName = "LevelsMenu";
		for (int i = 1; i <= 12; i++) typeof(LevelsManager).GetField("Levels" + i + "SceneName").SetValue(levels, "Level" + i);
	}

	static void MainMenu()
	{
		if (links)
		{
			GUI_MainMenuWithLinks menu = Add<GUI_MainMenuWithLinks>(new GameObject("GUI_MainMenu"));
			menu.RateURL = "https://rate.example/parking";
			menu.MoreAppsURL = "https://apps.example/more";
		}
		else Add<GUI_MainMenu>(new GameObject("GUI_MainMenu"));
		Add<DontDestroy>(new GameObject("DontDestroy")).prefab_env = environment;
	}

	static void LevelsMenu()
	{
		GameObject menu = new GameObject("GUI_LevelsMenu");
		Add<GUI_LevelsMenu>(menu);
		Add<LevelsScene>(menu);
		Add<DontDestroy>(new GameObject("DontDestroy")).prefab_env = environment;
	}

	/// <summary>Odd levels drive CarMainScript with WheelControlScript wheels; even ones CarScript against a 60-second limit.</summary>
	static void Level(int n)
	{
		GameObject area = new GameObject("ParkingArea");
		area.transform.position = new Vector3(40, 0, 40);
		area.transform.localScale = new Vector3(3, 1, 5);
		StoryController story = Add<StoryController>(area);
		GameObject car = new GameObject("PlayerCar");
		car.transform.position = new Vector3(10, 0, 10);
		car.AddComponent(typeof(Collider));
		if (n % 2 == 1)
		{
			Add<CarMainScript>(car).weightInKGs = 1000;
			foreach (WheelType type in new[] { WheelType.WHEEL_FRONT_LEFT, WheelType.WHEEL_FRONT_RIGHT, WheelType.WHEEL_REAR_LEFT, WheelType.WHEEL_REAR_RIGHT })
			{
				GameObject wheel = Child(type.ToString(), car);
				wheel.transform.localPosition = WheelPlace((int)type);
				WheelControlScript control = Add<WheelControlScript>(wheel);
				control.wheelType = type;
				control.SlipPrefab = skidMark;
			}
		}
		else
		{
			car.AddComponent(typeof(Rigidbody));
			CarScript script = Add<CarScript>(car);
			script.weightInKGs = 1000;
			string[] wheels = { "FrontLeftWheel", "FrontRightWheel", "RearLeftWheel", "RearRightWheel" };
			for (int i = 0; i < wheels.Length; i++)
			{
				GameObject wheel = Child(wheels[i], car);
				wheel.transform.localPosition = WheelPlace(i);
				// The wheel names double as CarScript's field names, so each WheelCollider lands
				// in the field of the same name.
				typeof(CarScript).GetField(wheels[i]).SetValue(script, wheel.AddComponent(typeof(WheelCollider)));
			}
			story.timeMode = true;
			story.timeInSeconds = 60;
		}
		GameObject hurdle = new GameObject("Hurdle");
		hurdle.transform.position = new Vector3(25, 0, 25);
		Add<HurdleScript>(hurdle);
		hurdle.AddComponent(typeof(Collider));
		GameObject view = new GameObject("Camera");
		Camera outer = (Camera)view.AddComponent(typeof(Camera));
		Add<SmoothFollow>(view).target = car.transform;
		CameraController cameras = Add<CameraController>(view);
		cameras.outerCamera = outer;
		cameras.innerCamera = Child("InnerCamera", view);
		cameras.innerCamera.AddComponent(typeof(Camera));
		GameObject ui = new GameObject("PlayUI");
		Add<SteeringController>(ui);
		Add<GUI_PlayScene>(ui);
		MinimapScript map = Add<MinimapScript>(ui);
		map.playerCar = car;
		map.parkingArea = area;
		map.mapSize = 200;
		Add<DontDestroy>(ui).prefab_env = environment;
	}

	/// <summary>A wheel's place on the car, in front-left, front-right, rear-left, rear-right order.</summary>
	static Vector3 WheelPlace(int i) { return new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.4f, i < 2 ? 1.3f : -1.3f); }

	/// <summary>
	/// The parent setter keeps world position, so a new child stays at the world origin wherever
	/// its parent is; callers that want an offset set localPosition afterwards, as the wheels do.
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>Adds a script with placeholders, named after the fields, in its empty texture and style fields.</summary>
	static T Add<T>(GameObject go) where T : Component
	{
		T script = (T)go.AddComponent(typeof(T));
		// Only public fields that are still null get filled, so values a script sets for itself
		// are kept; scene builders run while the engine holds Awake back, so the placeholders are
		// in place before Awake sees them.
		foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(script) == null))
		{
			if (field.FieldType == typeof(GUIStyle)) field.SetValue(script, new GUIStyle { name = field.Name });
			else if (typeof(Texture).IsAssignableFrom(field.FieldType)) field.SetValue(script, new Texture2D { name = field.Name });
		}
		return script;
	}

	/// <summary>Carries out one typed command; a line that is not one says so.</summary>
	public static void Do(string line)
	{
		// An empty line makes w[0] throw; that, a bad number, a missing word or an unknown object
		// name all land in the catch and end as Not understood.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w[0])
			{
				case "frames":
					for (int i = int.Parse(w[1]); i > 0; i--) Frame();
					return;
				case "click":
					Engine.Click(Number(w[1]), Number(w[2]));
					return;
				case "touch":
					// A new finger starts as Began, and so does one that was released but not yet
					// framed. A finger that is already down keeps Began until a frame has seen it,
					// stays Stationary at the same point and turns Moved when the point changes.
					// For example, touch 1 100 200 gives Began; after a frame, touch 1 120 200
					// gives Moved.
					Touch touch = new Touch { fingerId = int.Parse(w[1]), position = new Vector2(Number(w[2]), Number(w[3])), phase = TouchPhase.Began };
					if (fingers.TryGetValue(touch.fingerId, out Touch was) && was.phase != TouchPhase.Ended)
						touch.phase = was.phase == TouchPhase.Began || Vector2.Distance(was.position, touch.position) == 0 ? was.phase : TouchPhase.Moved;
					fingers[touch.fingerId] = touch;
					return;
				case "release":
					// A finger that is not down throws here and is reported as not understood.
					Touch lifted = fingers[int.Parse(w[1])];
					lifted.phase = TouchPhase.Ended;
					fingers[lifted.fingerId] = lifted;
					return;
				case "put":
					Transform moved = GameObject.Find(w[1]).transform;
					moved.position = new Vector3(Number(w[2]), moved.position.y, Number(w[3]));
					return;
				case "hit":
					// Delivers OnCollisionEnter to the first object's scripts, with the second
					// object's Collider as the other collider; no physics runs.
					Engine.Collide(GameObject.Find(w[1]), (Collider)GameObject.Find(w[2]).GetComponent(typeof(Collider)));
					return;
				case "show":
					Engine.Out.WriteLine("Screen:");
					foreach (Drawn d in Engine.Drawn) Engine.Out.WriteLine("  " + d);
					Engine.Out.WriteLine("Objects:");
					foreach (GameObject o in Engine.Objects)
					{
						WheelCollider wheel = (WheelCollider)o.GetComponent(typeof(WheelCollider));
						// Heading is the rotation about y, rounded to a tenth of a degree; motor,
						// brake and steer appear only for objects that have a WheelCollider.
						Engine.Out.WriteLine("  " + o.name + " at " + o.transform.position + " heading " + Math.Round(o.transform.rotation.eulerAngles.y, 1)
							+ (wheel ? " motor " + wheel.motorTorque + " brake " + wheel.brakeTorque + " steer " + Math.Round(wheel.steerAngle, 2) : ""));
					}
					return;
			}
		}
		catch (Exception) { }
		Engine.Out.WriteLine("Not understood: " + line);
	}

	/// <summary>
	/// Invariant culture, so 2.5 parses the same in every locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>One frame with the fingers that are down: Began and Moved become Stationary after it, Ended lifts the finger.</summary>
	static void Frame()
	{
		// The engine gets a snapshot of the fingers. After the frame, Ended fingers are removed
		// and every other finger becomes Stationary, so a finger held with no new commands reads
		// as held still.
		Engine.Touches = fingers.Values.ToArray();
		Engine.Frame();
		foreach (Touch t in Engine.Touches)
		{
			Touch still = t;
			still.phase = TouchPhase.Stationary;
			if (t.phase == TouchPhase.Ended) fingers.Remove(t.fingerId);
			else fingers[t.fingerId] = still;
		}
	}
}
