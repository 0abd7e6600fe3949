// The start: does the Unity engine's part for the game's scripts and no more. It builds the scene's
// objects in code (there is no scene file), runs frames, and turns typed lines into the events that
// a player and the physics cause. README.md lists the lines.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Scene builds every object into GameObject.all, and after that frames advance only through
/// Engine.Frame, which runs once at the end of Scene and then only inside a "wait" line.
/// </summary>
public static class Program {

	public static void Main(){
		Scene ();
		string line;
		// Input ends at end of input or once Application.Quit sets the quit flag; each line, with
		// any frames it runs, finishes before the next one is read.
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			Do (line);
		}
	}

	/// <summary>
	/// The constructor registers the object in GameObject.all, so show, rest, hit and Raycast all
	/// find it; an inactive object gets no Awake, Start or Update.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, bool active = true){
		var go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		go.SetActive (active);
		return go;
	}

	static T Add<T>(string name) where T : Component {
		return Obj (name).AddComponent<T> ();
	}

	static GameObject Slider(string name, Action onChange){
		var go = Obj (name);
		var slider = go.AddComponent<UISlider> ();
		slider.value = 0.5f;
		slider.onChange.Add (onChange);
		return go;
	}

	static BallManager Ball(string name, int i){
		// The prefab stays inactive, so frames never wake it and Raycast skips it;
		// Object.Instantiate makes an active copy that carries copies of its Rigidbody and
		// Collider.
		var prefab = Obj (name, active: false);
		prefab.AddComponent<Rigidbody> ();
		// A carom ball is 61.5 mm across, on a playfield of 2.84 by 1.42 m.
		prefab.AddComponent<Collider> ().radius = 0.031f;
		// Select passes the index from 0, so the four balls named in Scene get SpawnPoint1 to
		// SpawnPoint4.
		return new BallManager { m_BallPrefab = prefab, m_SpawnPoint = Obj ("SpawnPoint" + (i + 1)).transform };
	}

	/// <summary>Builds a fresh scene, wired as the game's scene wires it, and runs its first frame.</summary>
	public static void Scene(){
		// Reset clears the objects, coroutines, frame count and quit flag, so calling Scene again
		// starts from nothing.
		Engine.Reset ();
		var sm = Obj ("SoundManager");
		sm.AddComponent<AudioSource> ();
		var sound = sm.AddComponent<SoundManager> ();
		sound.ColSound = new AudioClip { name = "collision" };
		sound.BonusSound = new AudioClip { name = "bonus" };
		sound.CuBonusSound = new AudioClip { name = "cushion bonus" };
		sound.ButtonClkSound = new AudioClip { name = "button" };

		// This camera sits at the origin with orthographicSize 1 on a 1280 by 720 screen, so pixel
		// (640, 360) maps to world (0, 0, 0) and one pixel spans 2/720 units.
		UICamera.currentCamera = Add<Camera> ("UICamera");
		var mcamera = Add<Camera> ("mcamera");
		var scamera = Obj ("scamera", 0, 6, -5).AddComponent<Camera> ();

		var ui = Obj ("UIManager");
		var um = ui.AddComponent<UIManager> ();
		ui.AddComponent<LineRenderer> ();
		// No hierarchy: the shot and its guide line start at the main camera itself.
		um.LinePos = mcamera.transform;
		um.over_blabel = Add<UILabel> ("over_blabel");
		um.over_clabel = Add<UILabel> ("over_clabel");
		um.Contain = Obj ("Contain");
		um.Contain.AddComponent<UIProgressBar> ().onChange.Add (um.OnChange);
		um.plabel = Add<UILabel> ("plabel");
		um.sContain = Slider ("sContain", um.OnStrikeSensivity);
		um.slabel = Add<UILabel> ("slabel");
		um.vContain = Slider ("vContain", um.OnViewSensivity);
		um.vlabel = Add<UILabel> ("vlabel");
		// This makes eleven objects, Life0 to Life10, and only Life0, Life1 and Life2 start
		// active.
		um.Life = Enumerable.Range (0, 11).Select (i => Obj ("Life" + i, active: i < 3)).ToArray ();
		um.GameOverPanel = Obj ("GameOverPanel", active: false);
		um.RotatePanel = Obj ("RotatePanel", active: false);
		um.SelectPanel = Obj ("SelectPanel");
		um.StrikePanel = Obj ("StrikePanel");
		um.PausePanel = Obj ("PausePanel", active: false);
		um.Strike_Zone = Obj ("Strike_Zone");
		um.Strike_Zone.AddComponent<Collider> ();
		um.Strike_Point = Obj ("Strike_Point");
		um.Convert = Obj ("Convert", active: false);
		um.mcamera = mcamera.gameObject;
		um.scamera = scamera.gameObject;

		var player = Obj ("PlayerController");
		var pc = player.AddComponent<PlayerController> ();
		player.AddComponent<BallStrike> ();
		player.AddComponent<MoveCamera> ().mcamera = mcamera.gameObject;
		pc.SelectedBall = new BallManager ();
		pc.cue = Obj ("cue", 0, 2, -1);

		var sub = Add<SubCameraControl> ("SubCameraControl");
		sub.SubCamera = scamera;
		sub.pivot = Obj ("pivot", 0, 1.82f, 0).transform;

		var game = Obj ("GameManager");
		var gm = game.AddComponent<GameManager> ();
		gm.CurrentScore = Add<UILabel> ("CurrentScore");
		gm.BestScore = Add<UILabel> ("BestScore");
		gm.Round_label = Add<UILabel> ("Round_label");
		// The bounds are ±0.71 by ±1.42 about the origin, half of the 1.42 by 2.84 m playfield.
		gm.bound = new Boundary { xMin = -0.71f, xMax = 0.71f, zMin = -1.42f, zMax = 1.42f };
		game.AddComponent<SpawnBall> ().Balls = new[] { "RedBall1", "RedBall2", "WhiteBall", "YellowBall" }.Select (Ball).ToArray ();

		// The walls stand 0.03 m beyond the bounds at height 1.82, and they have no Collider;
		// "hit" finds them by these tags.
		Obj ("wall1", 0, 1.82f, 1.45f).tag = "wall1";
		Obj ("wall2", 0.74f, 1.82f, 0).tag = "wall2";
		Obj ("wall3", 0, 1.82f, -1.45f).tag = "wall3";
		Obj ("wall4", -0.74f, 1.82f, 0).tag = "wall4";
		// Awake and Start run here, after every field above is set, so the order of those
		// assignments does not matter to them.
		Engine.Frame ();
	}

	static float F(string s){
		// The invariant culture parses "0.5" the same on any machine; a bad number throws, and Do
		// does not catch it.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	/// <summary>Turns one input line into the event that it names.</summary>
	public static void Do(string line){
		// Empty entries are dropped, so extra spaces are harmless, and a blank line does nothing.
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w [0]) {
		case "up":
			Input.mouseUp = true;
			// Only the next word is run, so the nested line is a single word; GetMouseButtonUp is
			// true just while it runs.
			Do (w [1]);
			Input.mouseUp = false;
			break;
		case "mouse":
			Input.mousePosition = new Vector3 (F (w [1]), F (w [2]), 0);
			break;
		case "slider":
			(w [1] == "strike" ? UIManager.instance.sContain : UIManager.instance.vContain).GetComponent<UISlider> ().value = F (w [2]);
			break;
		case "key":
			// Frame clears the keys at its end, so the key stays down for exactly the next frame.
			Input.keys.Add (Enum.Parse<KeyCode> (w [1]));
			break;
		case "hit":
			GameObject ball = PlayerController.instance.SelectedBall.m_instance;
			GameObject other = GameObject.all.FirstOrDefault (g => g.activeSelf && g.tag == w [1]);
			if (ball && other) ball.GetComponent<ColliderDetection> ().OnCollisionEnter (new Collision (other));
			break;
		case "rest":
			foreach (var go in GameObject.all) go.GetComponent<Rigidbody> ()?.Sleep ();
			break;
		case "wait":
			// Each frame lasts 0.02 s, so "wait 1.2" runs 60 frames and "wait 0.1" runs 5.
			for (int i = (int)Math.Round (F (w [1]) / Time.deltaTime); i > 0; i--) Engine.Frame ();
			break;
		case "show":
			foreach (var go in GameObject.all) {
				var label = go.GetComponent<UILabel> ();
				var bar = go.GetComponent<UIProgressBar> ();
				var rb = go.GetComponent<Rigidbody> ();
				Console.WriteLine ("{0} {1} {2}{3}", go.name, go.activeSelf ? "on" : "off", go.transform.position,
					label ? " text " + label.text : bar ? " value " + bar.value : rb ? " velocity " + rb.velocity : "");
			}
			break;
		default:
			// The word must name a public instance method declared on UIManager itself, and Invoke
			// passes it no arguments.
			MethodInfo handler = typeof(UIManager).GetMethod (w [0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (handler == null) Console.WriteLine ("unknown line: " + line);
			else handler.Invoke (UIManager.instance, null);
			break;
		}
	}
}
