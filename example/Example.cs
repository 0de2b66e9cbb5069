// The host's part of Unity here: it builds each level's objects in place of its scene (blank, no art), runs the frames
// and hands on the player's taps and contacts, read as commands from standard input (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.text;

public static class Example
{
	public static void Main (string[] args)
	{
		// Both sizes come from the arguments only when at least two are given, so "800 600" gives
		// 800 by 600, while a single argument is ignored and 1280 by 720 is used.
		Screen.width = args.Length > 1 ? int.Parse (args [0]) : 1280;
		Screen.height = args.Length > 1 ? int.Parse (args [1]) : 720;
		// The policy screen is built before any input is read, and no frame runs until a frames
		// command asks for one.
		Load (0);
		// One command per line until end of input; a failing line, such as one with a missing
		// word, a bad number or an unknown name, only prints the exception's message before the
		// next line is read.
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine (e.Message);
			}
		}
	}

	public static void Load (int level)
	{
		// The builder must be set before OpenLevel, which ends the current level and then calls
		// the builder with the level LoadLevel recorded, so the new level exists at once rather
		// than after the next frame.
		Application.buildLevel = Build;
		Application.LoadLevel (level);
		Application.OpenLevel ();
	}

	/// <summary>
	/// The parent is set before the position because the position setter stores the world value
	/// minus the parent's position, so footCollider at (-37, 3) under Char at (-37, 3.7) keeps (0,
	/// -0.7, 0) and moves with the char.
	/// </summary>
	static GameObject Make (string name, float x, float y, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.position = new Vector3 (x, y, 0);
		return g;
	}

	// level 0: the policy screen; level 1: the run
	static void Build (int level)
	{
		// Both levels get the overlay behaviour, whose constructor makes it the instance whose
		// Stage Clip reads; only level 1 names the camera Main Camera and gives it a Camera
		// component.
		GameObject cam = Make (level == 0 ? "Camera" : "Main Camera", 0, 5);
		cam.AddComponent<MovieClipOverlayCameraBehaviour> ();
		if (level == 0) {
			cam.AddComponent<PolicyMenu> ();
			return;
		}
		Camera camera = cam.AddComponent<Camera> ();
		GameObject chr = Make ("Char", -37, 3.7f, null, "Player");
		chr.AddComponent<Collider> ();
		chr.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation;
		chr.AddComponent<charMovement> ();
		cam.AddComponent<XAxisFollow> ().target = chr.transform;
		cam.AddComponent<MainMenu> ();
		GameObject foot = Make ("footCollider", -37, 3, chr);
		foot.AddComponent<footCollide> ();
		Make ("loseTrigger", -36, 3.7f, chr).AddComponent<loseTrigger> ();
		Make ("gameOverTrig", 0, -10).AddComponent<GameOverTrig> ();
		Make ("AdManager", 0, 0).AddComponent<AdEvent> ();
		GameObject girl = Make ("Girl", -37, 2.8f);
		girl.AddComponent<Animation> ();
		GirlAnim girlAnim = girl.AddComponent<GirlAnim> ();
		girlAnim.Char = chr;
		girlAnim.FootColli = foot;
		girlAnim.LookAt = chr.transform;
		girlAnim.myCam = camera;
		GameObject vincent = Make ("Vincent", -37, 2.8f);
		vincent.AddComponent<Animator> ();
		VincentAnim vincentAnim = vincent.AddComponent<VincentAnim> ();
		vincentAnim.Char = chr;
		vincentAnim.FootColli = foot;
		JetControl jet = Make ("Jet", -27, 20).AddComponent<JetControl> ();
		jet.JetMod = jet.transform;
		jet.TargetChar = chr.transform;
		jet.MissilePt = Make ("MissilePt", -27, 19, jet.gameObject).transform;
		GameObject explosive = Make ("Explosive", 0, -50);
		explosive.AddComponent<ParticleSystem> ();
		jet.ExplosiveMod = explosive.transform;
		GameObject missile = Make ("Missile", -27, 19);
		missile.AddComponent<MissileControl> ().Explosive = explosive.transform;
		jet.MissileMod = missile.transform;
		BuildingEvt street = Make ("Street", 0, 0).AddComponent<BuildingEvt> ();
		street.target = chr.transform;
		street.Floor1 = Make ("Floor1", 0, 0).transform;
		street.Floor2 = Make ("Floor2", 399, 0).transform;
		street.Build1 = Make ("Build1", 0, 10).transform;
		street.Build2 = Make ("Build2", 180, 10).transform;
		street.Build3 = Make ("Build3", 90, 10).transform;
		street.Build4 = Make ("Build4", 270, 10).transform;
		street.FarBuild = Make ("FarBuild", 150, 30).transform;
		GameObject sky = Make ("Sky", 0, 50);
		sky.AddComponent<Renderer> ();
		sky.AddComponent<TextureOffset> ();
		Collider ground = Make ("Ground", 0, 0, null, "Platform").AddComponent<Collider> ();
		Make ("WallCollider", 20, 2, Make ("Wall", 20, 0), "Platform").AddComponent<Collider> ();
		// the char starts standing on the ground
		foot.SendMessage ("OnTriggerEnter", ground);
	}

	static GameObject Find (string name)
	{
		GameObject g = GameObject.Find (name);
		if (g == null)
			throw new ArgumentException ("no object named " + name);
		return g;
	}

	// a clip or text field by its path in the loaded art, such as policyDialog/okBtn
	public static DisplayObject Clip (string path)
	{
		Stage stage = MovieClipOverlayCameraBehaviour.instance.stage;
		// The walk starts at the stage's first child, the root clip of the loaded art; a missing
		// name, or a segment under a text field, gives null, which ?. carries through the rest of
		// the path to the single check below.
		DisplayObject d = stage.numChildren > 0 ? stage.getChildAt (0) : null;
		foreach (string name in path.Split ('/'))
			d = (d as DisplayObjectContainer)?.getChildByName (name);
		if (d == null)
			throw new ArgumentException ("no object or clip named " + path);
		return d;
	}

	public static void Command (string line)
	{
		// Runs of spaces split to nothing, so a blank line reaches the empty case and does
		// nothing; a command without its argument throws IndexOutOfRangeException, which Main
		// catches.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w [0]) {
		case "":
			break;
		case "frames":
			for (int i = int.Parse (w [1]); i > 0; i--)
				Application.RunFrame ();
			break;
		case "tap":
			// tap and touch only set flags; Application.RunFrame clears them after the next frame,
			// so "tap" then "frames 2" presses in the first frame only.
			Input.mouseButtonDown = true;
			break;
		case "touch":
			Input.touchCount = 1;
			break;
		case "click":
		case "hover":
			// click sends enter, down, up and leave, while hover sends only enter and leave; false
			// means the clip or one of its parents is hidden or refuses the mouse, and nothing was
			// sent.
			if (!Clip (w [1]).tap (w [0] == "click"))
				Console.WriteLine (w [1] + " does not take the " + (w [0] == "click" ? "tap" : "pointer"));
			break;
		case "enter":
		case "exit":
			// Each component of the first object gets the trigger call, with the second object's
			// first Collider as the argument, or null if it has none.
			Find (w [1]).SendMessage (w [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find (w [2]).GetComponent<Collider> ());
			break;
		case "collide":
			Find (w [1]).SendMessage ("OnCollisionEnter", new Collision ());
			break;
		case "show":
			Show (w [1]);
			break;
		default:
			Console.WriteLine ("unknown command: " + w [0]);
			break;
		}
	}

	static void Show (string name)
	{
		// Game objects are tried first, listing public instance fields but not properties; a name
		// found neither there nor in the art throws from Clip.
		GameObject g = GameObject.Find (name);
		if (g != null) {
			Console.WriteLine (name + " position " + g.transform.position);
			foreach (Component c in g.GetComponents<Component> ())
				Console.WriteLine ("  " + c.GetType ().Name + string.Concat (c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Select (f => " " + f.Name + "=" + f.GetValue (c))));
			return;
		}
		DisplayObject d = Clip (name);
		Console.WriteLine (name + " x=" + d.x + " y=" + d.y + " scale=" + d.scaleX + " alpha=" + d.alpha + " visible=" + d.visible
			+ (d is MovieClip ? " frame=" + ((MovieClip)d).currentFrame : "") + (d is TextField ? " text=" + ((TextField)d).text : ""));
	}
}
