/*
 * Builds a small test level in code, loads it, and drives it one text command at a time, returning
 * a status line after each. Build only creates objects: each new GameObject adds itself to the
 * Scene stub's list, and no script code runs until Load calls Scene.Load. Every object goes into
 * that one static scene, so only one level can be built at a time. Step turns a command into a
 * joystick value, a button method, a state change or a trigger message on the player, then plays a
 * frame. Status reads the same PlayerController and GameManager that Build wired together.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the scene that the scripts expect, loads it, and turns the player's typed
/// commands into the touches and trigger contacts that the scripts get. No art: the objects are plain.
/// </summary>
public static class Level {

	/// <summary>
	/// Every frame lasts 1/30 s of game time, so "wait 0.6" plays Round(0.6 * 30) = 18 frames, plus
	/// the one frame Step adds.
	/// </summary>
	public const int FrameRate = 30;

	/// <summary>
	/// Every object gets a Collider, so "touch" and "leave" always have one to pass. The GameObject
	/// constructor puts the object in the scene, so it is there before Load.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", float x = 0, float z = 0) {
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.transform.position = new Vector3 (x, 0, z);
		o.AddComponent<Collider> ();
		return o;
	}

	/// <summary>
	/// The child moves with the player: trJump at local (0, 2, 2) stays 2 above and 2 ahead however
	/// the player turns.
	/// </summary>
	static Transform Child (string name, GameObject parent, float y, float z) {
		Transform t = new GameObject (name).transform;
		t.parent = parent.transform;
		t.localPosition = new Vector3 (0, y, z);
		return t;
	}

	static Text Label (string name) {
		return Make (name).AddComponent<Text> ();
	}

	/// <summary>
	/// The caller gives pmax; SetCurrent later clamps pcur to 0..pmax.
	/// </summary>
	static Bar Gauge (string name, int max) {
		Bar bar = Make (name).AddComponent<Bar> ();
		bar.pmax = max;
		return bar;
	}

	static void Bot (string name, string tag, float x, float z) {
		Make (name, tag, x, z).AddComponent<BotController> ().healthCurrent = 10;
	}

	/// <summary>
	/// All people share the ai_man tag; typeName alone sets their role.
	/// </summary>
	static void Man (string name, string type, float x, float z) {
		ManAI man = Make (name, "ai_man", x, z).AddComponent<ManAI> ();
		man.typeName = type;
		man.healthCurrent = 10;
		man.speed = 2;
	}

	/// <summary>
	/// GameManager is added before PlayerController on the same object, so
	/// pc.GetComponent&lt;GameManager&gt;() in Command and Status finds it. The scripts' Awake runs
	/// in the order the objects were made.
	/// </summary>
	public static PlayerController Build () {
		GameObject manager = Make ("GameManager");
		manager.AddComponent<GameManager> ();
		PlayerController pc = manager.AddComponent<PlayerController> ();
		pc.player = Make ("DogPlayer");
		pc.player.AddComponent<Animation> ();
		pc.PTC = pc.player.AddComponent<PlayerTriggerCollider> ();
		pc.PTC.rb = pc.player.AddComponent<Rigidbody> ();
		pc.trJump = Child ("trJump", pc.player, 2, 2);
		pc.trForward = Child ("trForward", pc.player, 0, 1.5f);
		pc.trCenter = Child ("trCenter", pc.player, 0.5f, 0);
		pc.runSpeed = 5;
		pc.turnSpeed = 2;
		pc.attackSpeed = 2;
		pc.jumpSpeed = 3;
		pc.healthMax = pc.energyMax = pc.foodMax = 100;
		pc.barHealth = Gauge ("barHealth", 0);
		pc.barEnergy = Gauge ("barEnergy", 0);
		pc.barFood = Gauge ("barFood", 0);
		pc.barHealthE = Gauge ("barHealthE", 100);
		pc.barEnergyE = Gauge ("barEnergyE", 100);
		pc.barFoodE = Gauge ("barFoodE", 100);
		pc.counterXP = Label ("counterXP");
		pc.counterLEVEL = Label ("counterLEVEL");
		pc.winXP = Label ("winXP");
		pc.evolveXP = Label ("evolveXP");
		pc.TEXTMISS = Label ("TEXTMISS");
		pc.textmission = Label ("textmission").gameObject;
		pc.btnFood = Make ("btnFood");
		Make ("btnMis");
		Make ("GameMenu");
		Make ("SingleJoyBack").AddComponent<GUITexture> ();
		Make ("TUTOR1").AddComponent<TutorSc> ();
		// The stub AudioSource logs "play " plus the object's name, which is how tests tell which
		// sound played.
		foreach (string s in "soundGoat soundGoat2 soundPunch1 soundKick soundOuch soundJump soundEat soundHealth soundWin soundCoin".Split (' '))
			Make (s).AddComponent<AudioSource> ();
		pc.L1TR = Make ("L1TR").transform;
		pc.L2TR = Make ("L2TR", "Untagged", 4, 4).transform;
		// L2TR faces -z, turned 180 degrees about y.
		pc.L2TR.Rotate (new Vector3 (0, 180, 0));
		pc.btrash = true;
		pc.TRASH = Make ("TRASH", "Untagged", 0, -50);
		// Three objects tagged TR at x -5 and z 2, 4 and 6.
		for (int i = 1; i <= 3; i++)
			Make ("TR" + i, "TR", -5, 2 * i);

		// A child of the player, so it follows him. The culling test expects objects near him to
		// be shown and ones about 100 away to be hidden.
		optimizeLOD lod = Child ("LOD", pc.player, 0, 0).gameObject.AddComponent<optimizeLOD> ();
		lod.on = true;
		lod.dist = 30;
		lod.iupd = 2;
		// Each pair has one object near the start and one about 100 away, for the culling test.
		Make ("Tree1", "gd", 5, 5);
		Make ("Tree2", "gd", 0, 100);
		Bot ("Dog1", "dog", 3, 0);
		Bot ("Dog2", "dog", 0, 100);
		Bot ("Rat1", "rat", -3, 0);
		Bot ("Bird1", "bird", 0, 3);
		Bot ("Bird2", "bird", 100, 0);

		for (int i = 1; i <= 5; i++)
			Make ("Cabbage" + i, "food", i, 8);
		Make ("MedKit", "food", 0, 9);
		Make ("RatFood", "foodr", 0, 10);
		// The x formula i % 10 - 5 gives -5..4, and integer division gives z 12..26: Man1 is at
		// (-4, 12) and Man148 at (3, 26). With the six named people this makes 154 ai_man objects,
		// which covers the 150-kill goal.
		for (int i = 1; i <= 148; i++)
			Man ("Man" + i, "", i % 10 - 5, 12 + i / 10);
		Man ("Hippie", "hippie", -8, 6);
		Man ("Emo", "emo", 8, 6);
		for (int i = 1; i <= 3; i++)
			Man ("Police" + i, "police", 6, -2 * i);
		Man ("DogMan", "dog", -6, -2);
		// Ten hydrants at x 10 and ten graves at x -10, matching the goals of 10.
		for (int i = 1; i <= 10; i++)
		{
			Make ("Hydrant" + i, "crash_t1", 10, i).AddComponent<MissionCounter> ();
			Make ("Grave" + i, "crash_t2", -10, i).AddComponent<MissionCounter> ();
		}
		Make ("Car", "car", 2, 2);
		return pc;
	}

	// Loads the scene and plays its first frame, in which the scripts' Start runs.
	public static PlayerController Load () {
		// Build must come first: Scene.Load calls Awake only on objects that already exist. The
		// first frame then runs every Start before any Update.
		PlayerController pc = Build ();
		Scene.Load ();
		Scene.Frame (1f / FrameRate);
		return pc;
	}

	// Plays one command, then one frame, and tells what the player sees.
	public static string Step (PlayerController pc, string line) {
		bool known;
		try { known = Command (pc, line.Split (' ')); }
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { known = false; }
		// The frame plays even for an unknown command.
		Scene.Frame (1f / FrameRate);
		return (known ? "" : "unknown: " + line + "\n") + Status (pc);
	}

	static bool Command (PlayerController pc, string[] w) {
		GameManager gm = pc.GetComponent<GameManager> ();
		// Split never returns an empty array, so an empty line gives [""] and falls through to
		// false. A double space gives an empty word, and Number("") then throws FormatException.
		switch (w[0])
		{
		case "joy": gm.JoyPos = new Vector2 (Number (w[1]), Number (w[2])); return true;
		case "attack": pc.PlayerAttack (); return true;
		case "eat": pc.PlayerFood (); return true;
		case "jump": pc.PlayerJump (); return true;
		case "buy": pc.BuyXP (w[1]); return true;
		case "state":
			// IsDefined is case-sensitive: "Pause" passes but "pause" is unknown. The check comes
			// first, so Enum.Parse in ChangeState never gets a bad name.
			if (!Enum.IsDefined (typeof (GameManager.GameState), w[1])) return false;
			gm.ChangeState (w[1]);
			return true;
		case "touch":
		case "leave":
			// Find searches only active objects, so a hidden or destroyed name counts as unknown.
			GameObject other = GameObject.Find (w[1]);
			if (other == null) return false;
			// SendMessage calls the method, private ones too, on each component of the player that
			// has it.
			pc.player.SendMessage (w[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider> ());
			return true;
		case "wait":
			// "wait 0.1" gives 3 frames and "wait 1" gives 30; Step adds one more. A value under
			// 1/60 s, or a negative one, plays no extra frames.
			for (int i = (int)Math.Round (Number (w[1]) * FrameRate); i > 0; i--)
				Scene.Frame (1f / FrameRate);
			return true;
		}
		return false;
	}

	static float Number (string s) {
		// InvariantCulture makes "0.5" parse the same under any system locale.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	public static string Status (PlayerController pc) {
		GameManager gm = pc.GetComponent<GameManager> ();
		Transform p = pc.player.transform;
		// The evolve bars and their XP text are only shown on the win screen.
		string evolve = gm.gameState == GameManager.GameState.win ? $" | evolve health {pc.barHealthE.pcur} energy {pc.barEnergyE.pcur} food {pc.barFoodE.pcur}, {pc.evolveXP.text}" : "";
		return $"{gm.gameState} L{gm.playerInfo.LevelCurrent} {pc.TEXTMISS.text} | health {pc.barHealth.pcur} energy {pc.barEnergy.pcur} food {pc.barFood.pcur} | XP {pc.counterXP.text} level {pc.counterLEVEL.text}{evolve}"
			+ $" | eaten {pc.counter_CabbageEat} butted {pc.counter_PeopleButt} police {pc.counter_PoliceButt} killed {pc.counter_PeopleKill} hippie {pc.counter_HippieKill} emo {pc.counter_EmoKill} hydrants {pc.counter_CrashHydrant} graves {pc.counter_Mogil}"
			+ $" | at {p.position} facing {p.forward} | {new[] { "Idle", "Run", "Atack" }.FirstOrDefault (pc.anim.IsPlaying)} | touching {(pc.PTC.colobj != null ? pc.PTC.colobj.name : "nothing")}";
	}
}
