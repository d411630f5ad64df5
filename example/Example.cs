// The start: plays the engine's part for the game's scripts. It lays out the objects that a scene would
// hold, runs frames through the stand-in engine, gives input and prints what the scripts did.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Example {
	public const float frameTime = 0.05f;
	const string usage = @"usage:
  example levelcomplete LEVEL SECONDS GOODS [BUTTON | X,Y | overlay | signin ...]
  example steering CENTREX CENTREY PRESSX PRESSY DRAGX DRAGY
  example wheel [GROUND [RADIUS [SUSPENSION [RPM [STEER [CENTREX CENTREY CENTREZ]]]]]]";
	static readonly string[] buttons = { "nextlevel", "home", "mgames", "retry", "fb", "Whatsapp", "lBorad", "google", "Achievements", "hct2", "adsfree" };
	static readonly string[] medals = { "medalbronze", "medalsilver", "medalgold" };
	static readonly string[] elements = new[] { "BG", "lcbox", "title" }.Concat(medals).Concat(buttons).ToArray();

	// A GUITexture of a plain pixel size with a blank texture of its name, off screen to the right.
	static GUITexture Element(string name, float width, float height) {
		var element = new GameObject(name).AddComponent<GUITexture>();
		element.pixelInset = new Rect(0, 0, width, height);
		element.texture = new Texture2D { name = name };
		element.transform.position = new Vector3(1.5f, 0.64f, 0);
		return element;
	}

	// The level-complete scene, entered as the level scene leaves it: the level driven, its time, the goods still held.
	public static Levelcomplete LevelComplete(int level, float seconds, int goods) {
		Engine.Reset();
		selectlevel.kkcurrentlevel = level;
		selectlevel.kklevelname = "LEVEL" + level;
		selectlevel.kkmaxtime = selectlevel.kkmaxtimearr[level - 1];
		selectlevel.goodscount = goods;
		JControlledCar.timeseconds = seconds;
		GSConfig.isSignG = false;
		BribeviaAdsManager.Instance.IsMoreGamesShowing = false;
		Element("BG", 1280, 480).transform.position = new Vector3(0, 0, 0);
		Element("lcbox", 560, 250);
		Element("title", 560, 80);
		foreach (var medal in medals) Element(medal, 80, 80);
		foreach (var button in buttons) Element(button, 100, 50);
		var screen = new GameObject("levelcomplete").AddComponent<Levelcomplete>();
		screen.hct2btn = GameObject.Find("hct2").guiTexture;
		screen.adsfreebtn = GameObject.Find("adsfree").guiTexture;
		screen.GsignedIn = new Texture2D { name = "GsignedIn" };
		screen.scoreFont = new Font { name = "scoreFont" };
		return screen;
	}

	public static void Run(float seconds) {
		for (int frame = 0; frame < seconds / frameTime; frame++) Engine.Step(frameTime);
	}

	// A press and release at a screen point, or in the middle of the named object where it stands on screen.
	public static void Tap(string target) {
		if (target.Contains(',')) {
			float[] point = target.Split(',').Select(Number).ToArray();
			Input.mousePosition = new Vector3(point[0], point[1], 0);
		} else {
			Rect rect = GameObject.Find(target).guiTexture.GetScreenRect();
			Input.mousePosition = new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
		}
		Input.touching = true;
		Engine.Step(frameTime);
		Input.touching = false;
		Engine.Step(frameTime);
	}

	// The steering wheel, centred at x, y in GUI pixels.
	public static steering Steering(float x, float y) {
		Engine.Reset();
		steering.angle = 0;
		var wheel = new GameObject("steeringwheel").AddComponent<steering>();
		wheel.transform.localPosition = new Vector3(x, y, 0);
		wheel.texture = new Texture2D { name = "steeringwheel" };
		return wheel;
	}

	public static void SteeringFrame() {
		Engine.Step(frameTime);
		var drawn = GUI.drawn.Find(d => d.texture != null);
		Console.WriteLine($"mouse {(Input.touching ? "down" : "up")} at {Input.mousePosition}: steering.angle {steering.angle:F1}, {drawn.texture.name} drawn turned {drawn.angle:F1} in {drawn.rect}");
	}

	// Presses at one screen point (origin bottom left) and drags to another over three frames, still held.
	public static void Drag(Vector3 press, Vector3 to) {
		Input.touching = true;
		for (int frame = 0; frame <= 3; frame++) {
			Input.mousePosition = press + (to - press) * (frame / 3f);
			SteeringFrame();
		}
	}

	public static void Release() {
		Input.touching = false;
		SteeringFrame();
	}

	// A car at (0, 0.6, 0) with one WheelCollider, the wheel that follows it, and flat ground at the given height.
	public static wheelalign Wheel(float ground, float radius, float suspension, float rpm, float steer, Vector3 center) {
		Engine.Reset();
		var car = new GameObject("car");
		car.transform.position = new Vector3(0, 0.6f, 0);
		var collider = car.AddComponent<WheelCollider>();
		collider.center = center;
		collider.radius = radius;
		collider.suspensionDistance = suspension;
		collider.rpm = rpm;
		collider.steerAngle = steer;
		new GameObject("ground").AddComponent<Collider>().transform.position = new Vector3(0, ground, 0);
		var wheel = new GameObject("wheel").AddComponent<wheelalign>();
		wheel.corresponding = collider;
		return wheel;
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	public static int Main(string[] args) {
		float Argument(int i, float otherwise) => args.Length > i ? Number(args[i]) : otherwise;
		switch (args.FirstOrDefault()) {
		case "levelcomplete":
			var screen = LevelComplete((int)Argument(1, 1), Argument(2, 25), (int)Argument(3, 0));
			Run(3);
			foreach (var input in args.Skip(4)) {
				if (input == "overlay") BribeviaAdsManager.Instance.IsMoreGamesShowing = true;
				else if (input == "signin") screen.gameObject.SendMessage("authenticationSucceededEvent", "player");
				else Tap(input);
			}
			Console.WriteLine($"Score {PlayerPrefs.GetInt(gameEnum.Score)}, LevelsUnlocked {PlayerPrefs.GetInt(gameEnum.LevelsUnlocked)}");
			foreach (var label in GUI.drawn) Console.WriteLine($"label at {label.rect}: {label.text.Trim()}");
			foreach (var name in elements) {
				var element = GameObject.Find(name).guiTexture;
				Console.WriteLine($"{name} at {element.GetScreenRect()}: {element.texture.name}");
			}
			Console.WriteLine($"scene loaded: {Application.loadedLevelName}");
			Console.WriteLine($"selectlevel: level {selectlevel.kkcurrentlevel} ({selectlevel.kklevelname}), goods {selectlevel.goodscount}, time limit {selectlevel.kkmaxtime}; Loading.levelName {Loading.levelName}");
			return 0;
		case "steering":
			Steering(Argument(1, 200), Argument(2, 300));
			SteeringFrame();
			Drag(new Vector3(Argument(3, 240), Argument(4, 180), 0), new Vector3(Argument(5, 200), Argument(6, 140), 0));
			Release();
			return 0;
		case "wheel":
			var wheel = Wheel(Argument(1, 0), Argument(2, 0.4f), Argument(3, 0.3f), Argument(4, 10), Argument(5, 15), new Vector3(Argument(6, 0.8f), Argument(7, 0), Argument(8, 1.2f)));
			for (int frame = 1; frame <= 5; frame++) {
				Engine.Step(frameTime);
				Console.WriteLine($"t={Time.time:F2}: wheel at {wheel.transform.position}, rotation {wheel.transform.rotation.eulerAngles}");
			}
			var crate = new GameObject("crate");
			wheel.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = crate });
			Console.WriteLine($"crate's parent after touching the wheel: {crate.transform.parent.gameObject.name}");
			return 0;
		default:
			Console.WriteLine(usage);
			return 1;
		}
	}
}
