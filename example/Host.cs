// The engine host's part, as one short example: builds each level as its scene would, and plays the game from typed commands.
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>
	/// The level built last; Main compares it with Application.loadedLevel after each command, so a
	/// level that a script loads during a frame gets rebuilt.
	/// </summary>
	static int level;

	static Texture Placeholder(string name) => new Texture { name = name };

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static GameObject Make(string name, float x, Texture texture) {
		var o = new GameObject(name);
		o.transform.position.x = x;
		if (texture != null) {
			o.AddComponent<Renderer>().material.mainTexture = texture;
		}
		return o;
	}

	/// <summary>
	/// Builds an edge as an untextured trigger with a Limiter whose teleportToPosition.x is
	/// teleportX: the left edge at -30 holds 25 and the right edge at 30 holds -25.
	/// </summary>
	static void Edge(string name, float x, float teleportX) {
		var o = Make(name, x, null);
		o.AddComponent<Collider>().isTrigger = true;
		o.AddComponent<Limiter>().teleportToPosition.x = teleportX;
	}

	// Empties the scene and builds level 0, the Play button, or level 1, the game.
	public static void Load(int i) {
		// LoadLevel empties the scene and running routines first, so each Load starts from
		// nothing; the assignment also records the level for Main.
		Application.LoadLevel(level = i);
		if (i == 0) {
			// The GUITexture is added before startScreen, so GetComponent<GUITexture> finds it.
			Make("Play", 0, null).AddComponent<GUITexture>().gameObject.AddComponent<startScreen>();
			return;
		}
		var mainFrame = Placeholder("mainFrame");
		var child1 = Placeholder("child1");
		// The hand is made first, so it is Engine.scene[0], which the tests rely on.
		var hand = Make("Hand", 0, mainFrame).AddComponent<GoodHand>();
		var puppet = Make("Puppet", -10, Placeholder("puppetStill")).AddComponent<BadPuppet>();
		var child = Make("Child", 20, child1).AddComponent<Child>();
		// Only the puppet and the child get a Collider, with the default width of 1; the hand gets
		// none.
		foreach (var body in new[] { puppet.gameObject, child.gameObject }) {
			body.AddComponent<AudioSource>();
			body.AddComponent<Collider>();
		}
		child.gameObject.tag = "Child";
		var splat = Make("Splat", 0, null);
		// The splat's Renderer has no texture, so Print shows only its name and x.
		splat.AddComponent<Renderer>();
		Edge("Left edge", -30, 25);
		Edge("Right edge", 30, -25);

		hand.mainFrame = mainFrame;
		hand.betweenFrame = Placeholder("betweenFrame");
		hand.endFrame = Placeholder("endFrame");
		hand.guiSkin = new GUISkin();
		hand.badPuppet = puppet;
		hand.child = child;
		puppet.mainTexture = Placeholder("puppet");
		puppet.damageTexture = Placeholder("puppetDamaged");
		puppet.hittingSFX = Clip("hitting");
		puppet.hittedSFX = Clip("hitted");
		puppet.player = hand.transform;
		puppet.child = child;
		puppet.childTransform = child.transform;
		child.child1 = child1;
		child.child2 = Placeholder("child2");
		child.child3 = Placeholder("child3");
		child.child4 = Placeholder("child4");
		child.child4_2 = Placeholder("child4_2");
		child.kikoCrying = Clip("kikoCrying");
		child.splatParticle = splat.AddComponent<ParticleSystem>();
		child.particleMaterials = new[] { Placeholder("splat1"), Placeholder("splat2") };
	}

	// Runs frames of 0.02 s with the Horizontal axis held at the given value.
	public static void Run(int frames, float horizontal = 0) {
		// The axis keeps this value after Run returns, until the next Run sets it.
		Input.axes["Horizontal"] = horizontal;
		for (int i = 0; i < frames; i++) {
			Engine.Frame(0.02F);
		}
	}

	static void Print() {
		System.Console.WriteLine(string.Join(" | ", Engine.scene.Select(o => $"{o.name} {o.transform.position.x:0.0} "
			+ (o.GetComponent<Renderer>()?.material.mainTexture?.name ?? o.GetComponent<GUITexture>()?.color.ToString()))));
		if (GUI.lines.Count > 0) {
			System.Console.WriteLine($"GUI at {GUI.area}: " + string.Join(" | ", GUI.lines).Replace("\n", ""));
		}
	}

	public static void Main() {
		Load(0);
		for (string line; (line = System.Console.ReadLine()) != null; ) {
			var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			// A missing or unparsable count gives 1 frame, so "left" alone runs one frame and
			// "left 5" runs five.
			int frames = words.Length > 1 && int.TryParse(words[1], out var n) ? n : 1;
			// In level 1 there is no Play object, so hover, leave and click do nothing there.
			var play = Engine.scene.Find(o => o.name == "Play");
			switch (words.FirstOrDefault()) {
			case "hover": play?.SendMessage("OnMouseEnter"); break;
			case "leave": play?.SendMessage("OnMouseExit"); break;
			case "click": play?.SendMessage("OnMouseUpAsButton"); break;
			case "left": Run(frames, -1); break;
			case "right": Run(frames, 1); break;
			case "wait": Run(frames, 0); break;
			// Engine.Frame clears Input.down at its end, so the press lasts exactly one frame.
			case "fire": Input.down.Add("Fire1"); Run(1, 0); break;
			case "again": GUI.pressed = "PLAY AGAIN"; Run(1, 0); break;
			// continue skips the reload check and Print for unknown commands.
			default: System.Console.WriteLine("commands: hover, leave, click, left N, right N, wait N, fire, again"); continue;
			}
			// A script's LoadLevel only empties the scene, so Load must rebuild the new level
			// here.
			if (Application.loadedLevel != level) {
				Load(Application.loadedLevel);
			}
			Print();
		}
	}
}
