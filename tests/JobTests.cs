/*
 * Checks the game scripts by playing the level that Level builds, with the same text commands a
 * player types, and asserting on PlayerController, GameManager and the captured log. Each test
 * gets its own temporary save file. Begin writes save keys before loading, so the level starts
 * from them. Restart unloads, which lets GameManager.OnDestroy write the save, and then loads
 * again, so values carry over as they would between runs. Dispose unloads the scene, resetting the
 * static engine state, and then deletes the save file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the start's scene, loaded by the engine stand-in, with the start's own commands.
/// The engine's global state is reset after each test; xunit runs one class's tests one at a time.
/// </summary>
public class JobTests : IDisposable {

	PlayerController pc;
	GameManager gm;
	/// <summary>
	/// Collects everything written to the console, including the stub's "play soundX" lines.
	/// </summary>
	StringWriter log = new StringWriter ();

	public JobTests () {
		// GetTempFileName creates an empty file. PlayerPrefs then reads no keys, so every GetInt
		// returns its default until a test writes one.
		PlayerPrefs.path = Path.GetTempFileName ();
		// A fixed seed makes any random draws in the scripts repeat from run to run.
		UnityEngine.Random.InitState (1);
		Console.SetOut (log);
	}

	public void Dispose () {
		// Unloading comes first: it runs OnDestroy, which writes the save into the file about to
		// be deleted.
		Scene.Unload ();
		File.Delete (PlayerPrefs.path);
	}

	// Starts from a save at this level and these bars, as a player would find it.
	void Begin (int level, int bars = 25, int plevel = 1) {
		// Each SetInt rereads and rewrites the whole file.
		foreach (string key in new[] { "PHEALTH", "PENERGY", "PFOOD" })
			PlayerPrefs.SetInt (key, bars);
		PlayerPrefs.SetInt ("PLEVEL", plevel);
		PlayerPrefs.SetInt ("LevelCurrent", level);
		Load ();
	}

	void Load () {
		pc = Level.Load ();
		gm = pc.GetComponent<GameManager> ();
	}

	// The start quits and starts again.
	void Restart () {
		// The save written here by OnDestroy is what the next Load reads.
		Scene.Unload ();
		Load ();
	}

	void Play (params string[] commands) {
		foreach (string command in commands)
			Level.Step (pc, command);
	}

	// One butt, and the wait until the next one can land.
	void Butt (string name) {
		// touch, attack and "wait 0.6" each play frames: 1 + 1 + (18 + 1) = 21 frames, about 0.7
		// s.
		Play ("touch " + name, "attack", "wait 0.6");
	}

	static GameObject Find (string name) {
		return GameObject.Find (name);
	}

	[Fact]
	public void LevelStartReadsTheSave () {
		// The save holds empty bars and PLEVEL 3, yet the test expects bars of 25 and PLEVEL 2 at
		// the start of level 4.
		Begin (4, 0, 3);
		Assert.Equal (new[] { 25, 25, 25, 2 }, new[] { pc.barHealth.pcur, pc.barEnergy.pcur, pc.barFood.pcur, gm.playerInfo.PLEVEL });
		Assert.Equal ("FIND AND BITE 3 POLICEMAN", pc.TEXTMISS.text);
		Assert.Equal (pc.L2TR.position, pc.player.transform.position);
		Assert.Null (Find ("TUTOR1"));
		Assert.NotNull (Find ("btnMis"));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("TR"));
		Assert.NotNull (Find ("TRASH(Clone)"));
	}

	[Fact]
	public void LevelStartRules () {
		Begin (10, 0, 1);
		Assert.Equal (1, gm.playerInfo.PLEVEL);
		Assert.Null (Find ("btnMis"));
		Assert.Equal ("YOU MUST SURVIVE!", pc.TEXTMISS.text);
	}

	[Fact]
	public void TutorialHoldsWhilePausedThenGoes () {
		// No keys are saved, so LevelCurrent defaults to 1, which is expected to start paused.
		Load ();
		Assert.Equal (GameManager.GameState.Pause, gm.gameState);
		// While paused, timeScale 0 makes every frame's deltaTime 0, so the tutorial must not
		// move.
		Play ("wait 12");
		Assert.Equal (0, Find ("TUTOR1").transform.localPosition.y);
		// "state start" puts timeScale back to 1.
		Play ("state start", "wait 7");
		Assert.True (Find ("TUTOR1").transform.localPosition.y > 0);
		Play ("wait 3");
		Assert.Null (Find ("TUTOR1"));
	}

	[Fact]
	public void JoystickTurnsRunsAndBacksOff () {
		Begin (3);
		Play ("joy 0 1", "wait 1");
		float run = pc.player.transform.position.z;
		Assert.True (run > 6, "ran " + run);
		Assert.True (pc.anim.IsPlaying ("Run"));
		Play ("joy 0 -1", "wait 1");
		// Backing off for the same time is expected to bring the player about halfway back.
		Assert.InRange (pc.player.transform.position.z, run / 2 - 0.5f, run / 2 + 0.5f);
		Play ("joy 1 0");
		Assert.True (pc.player.transform.forward.x > 0);
		Play ("joy 0 0", "wait 0.1");
		Assert.True (pc.anim.IsPlaying ("Idle"));
	}

	[Fact]
	public void JumpLaunchesOnceTowardTrJump () {
		Begin (3);
		Play ("jump");
		Assert.Contains ("play soundJump", log.ToString ());
		Assert.Equal ((pc.trJump.position - pc.player.transform.position) * pc.jumpSpeed * 1.2f, pc.PTC.rb.velocity);
		// The stub Rigidbody only stores velocity, so it is cleared by hand. If it is still zero
		// after a second, no second launch happened.
		pc.PTC.rb.velocity = new Vector3 ();
		Play ("wait 1");
		Assert.Equal (new Vector3 (), pc.PTC.rb.velocity);
	}

	[Fact]
	public void EatingFood () {
		Begin (3);
		Play ("touch Cabbage1");
		Assert.True (pc.btnFood.activeSelf);
		Play ("eat", "wait 0.1");
		// From bars of 25, one cabbage gives 5 health, 5 energy and 10 food.
		Assert.Equal (new[] { 30, 30, 35, 1 }, new[] { pc.barHealth.pcur, pc.barEnergy.pcur, pc.barFood.pcur, pc.counter_CabbageEat });
		Assert.Null (Find ("Cabbage1"));
		Assert.False (pc.btnFood.activeSelf);
		Assert.Contains ("play soundEat", log.ToString ());
		Play ("touch MedKit", "eat", "wait 0.1");
		// A medkit is food but does not count as an eaten cabbage.
		Assert.Equal (1, pc.counter_CabbageEat);
		Assert.Contains ("play soundHealth", log.ToString ());
	}

	[Fact]
	public void EatButtonWorksOnlyOnFood () {
		Begin (3);
		Play ("eat", "touch Cabbage1", "wait 0.1");
		Assert.Equal (0, pc.counter_CabbageEat);
		Play ("touch Dog1", "eat", "wait 0.1");
		Assert.Equal (0, pc.eatf);
	}

	[Fact]
	public void AttackButtsWhatTheTriggerTouches () {
		Begin (3);
		Butt ("Dog1");
		Assert.Equal (5, Find ("Dog1").GetComponent<BotController> ().healthCurrent);
		// With attackSpeed 2, the lunge is 9 units a second along the facing.
		Assert.Equal (pc.player.transform.forward * pc.attackSpeed * 4.5f, pc.PTC.rb.velocity);
		ManAI man = Find ("Man1").GetComponent<ManAI> ();
		Vector3 from = man.transform.position;
		Butt ("Man1");
		// A plain man gives 50 XP. The police butt adds 100 (to 150) and the dog man another 100
		// (to 250).
		Assert.Equal (new[] { 1, 50, 5 }, new[] { pc.counter_PeopleButt, gm.playerInfo.XP, man.healthCurrent });
		Assert.True (Vector3.Distance (man.transform.position, pc.player.transform.position) > Vector3.Distance (from, pc.player.transform.position));
		Butt ("Police1");
		Assert.Equal (new[] { 2, 1, 150 }, new[] { pc.counter_PeopleButt, pc.counter_PoliceButt, gm.playerInfo.XP });
		Assert.Contains ("play soundOuch", log.ToString ());
		Butt ("DogMan");
		Assert.Equal (250, gm.playerInfo.XP);
		Butt ("Grave1");
		Assert.Equal (1, pc.counter_Mogil);
	}

	[Fact]
	public void EachPersonCountsOnce () {
		Begin (3);
		Butt ("Police1");
		Butt ("Police1");
		Butt ("Man1");
		Butt ("Man1");
		Assert.Equal (new[] { 2, 1 }, new[] { pc.counter_PeopleButt, pc.counter_PoliceButt });
	}

	[Fact]
	public void TriggerKeepsTheLastContactAndTheCarHits () {
		Begin (3);
		Play ("touch Car");
		Assert.Equal ("car", pc.PTC.coltag);
		Assert.Equal (20, pc.healthCurrent);
		// The car takes 5 of the 25 health and pushes the player straight away from it at speed
		// 20.
		Assert.Equal ((pc.player.transform.position - Find ("Car").transform.position).normalized * 20, pc.PTC.rb.velocity);
		Play ("leave Car");
		Assert.Null (pc.PTC.colobj);
		// After leaving, coltag is the text "null", not a null reference.
		Assert.Equal ("null", pc.PTC.coltag);
	}

	[Fact]
	public void LivingDrainsFoodThenHealth () {
		Begin (3, 2);
		// Six seconds of living take 1 food while health holds at 2. Once food is gone, health
		// starts to drain.
		Play ("wait 6");
		Assert.Equal (new[] { 2, 1 }, new[] { pc.barHealth.pcur, pc.barFood.pcur });
		Play ("wait 6");
		Assert.Equal (new[] { 1, 0 }, new[] { pc.barHealth.pcur, pc.barFood.pcur });
		Play ("joy 0.5 0");
		Assert.Equal (0.1f, Find ("SingleJoyBack").GetComponent<GUITexture> ().color.a);
		Play ("joy 0 0", "wait 6");
		Assert.Equal (GameManager.GameState.lose, gm.gameState);
	}

	[Fact]
	public void EachXPThresholdRaisesTheLevelOnce () {
		Begin (3);
		foreach (int xp in new[] { 301, 400, 601, 1001, 1501, 2001, 5000 })
		{
			pc.SetXP (xp);
			// Each value gets its own frame, so a threshold reached and then passed is expected to
			// count only once.
			Play ("wait 0.1");
		}
		Assert.Equal ("6", pc.counterLEVEL.text);
		Assert.Contains ("play soundCoin", log.ToString ());
	}

	[Fact]
	public void KillsAndCrashesCountOnce () {
		Begin (3);
		Butt ("Hippie");
		Butt ("Hippie");
		Assert.Null (Find ("Hippie"));
		Assert.Equal (new[] { 1, 1, 0 }, new[] { pc.counter_PeopleKill, pc.counter_HippieKill, pc.counter_EmoKill });
		Butt ("Rat1");
		Butt ("Rat1");
		Assert.Null (Find ("Rat1"));
		Butt ("Hydrant1");
		Butt ("Hydrant1");
		Assert.Equal (1, pc.counter_CrashHydrant);
	}

	[Fact]
	public void WonMissionLoadsTheNextLevel () {
		Begin (2);
		Butt ("Man1");
		Assert.Equal (GameManager.GameState.win, gm.gameState);
		Assert.Null (Find ("GameMenu"));
		Assert.Equal ("XP 50", pc.winXP.text);
		Assert.Contains ("play soundWin", log.ToString ());
		Restart ();
		Assert.Equal ("BITE 4 PEOPLE", pc.TEXTMISS.text);
	}

	[Theory]
	[InlineData (1, "counter_CabbageEat", 5)]
	[InlineData (3, "counter_PeopleButt", 4)]
	[InlineData (4, "counter_PoliceButt", 3)]
	[InlineData (5, "counter_HippieKill", 1)]
	[InlineData (6, "counter_PeopleKill", 10)]
	[InlineData (7, "counter_CrashHydrant", 10)]
	[InlineData (8, "counter_EmoKill", 1)]
	[InlineData (9, "counter_Mogil", 10)]
	[InlineData (10, "counter_PeopleKill", 150)]
	public void EachLevelWinsAtItsGoal (int level, string counter, int goal) {
		Begin (level);
		Play ("state start");
		// "state start" comes first because a fresh level may begin paused. The counter is set by
		// reflection, by field name: goal - 1 must leave the game running and goal must win it.
		typeof (PlayerController).GetField (counter).SetValue (pc, goal - 1);
		Play ("wait 0.1");
		Assert.Equal (GameManager.GameState.start, gm.gameState);
		typeof (PlayerController).GetField (counter).SetValue (pc, goal);
		Play ("wait 0.1");
		Assert.Equal (GameManager.GameState.win, gm.gameState);
	}

	[Fact]
	public void DeathReplaysTheLevelAt25 () {
		Begin (3, 5, 2);
		Play ("touch Car");
		Assert.Equal (GameManager.GameState.lose, gm.gameState);
		Restart ();
		// Death replays the same level with bars reset to 25 and PLEVEL kept.
		Assert.Equal (new[] { 3, 25, 25, 25, 2 }, new[] { gm.playerInfo.LevelCurrent, pc.barHealth.pcur, pc.barEnergy.pcur, pc.barFood.pcur, gm.playerInfo.PLEVEL });
	}

	[Fact]
	public void EvolveBuysWithXPAndKeepsIt () {
		Begin (4);
		Butt ("Police1");
		Butt ("Police2");
		Butt ("Police3");
		int energy = pc.barEnergy.pcur;
		Play ("buy health", "buy energy", "buy food");
		// Each buy raises an evolve bar by 5 and spends XP, leaving 130.
		Assert.Equal (new[] { 30, energy + 5, 30, 130 }, new[] { pc.barHealthE.pcur, pc.barEnergyE.pcur, pc.barFoodE.pcur, gm.playerInfo.XP });
		Assert.Equal ("XP 130", pc.evolveXP.text);
		Restart ();
		// What was bought reaches the next level through the save that Restart writes.
		Assert.Equal (new[] { 30, energy + 5, 30 }, new[] { pc.barHealth.pcur, pc.barEnergy.pcur, pc.barFood.pcur });
	}

	[Fact]
	public void EvolveBuysNothingShortOrFull () {
		// Full bars of 100 and one police butt worth 100 XP: neither buy may change a bar or spend
		// XP.
		Begin (2, 100);
		Butt ("Police1");
		Play ("buy health", "buy food");
		Assert.Equal (new[] { 100, 100, 100 }, new[] { pc.barHealthE.pcur, pc.barFoodE.pcur, gm.playerInfo.XP });
	}

	[Fact]
	public void XPCalls () {
		Begin (3);
		pc.SetXP (57);
		pc.UpdateXP ();
		Assert.Equal (new[] { 57, 5 }, new[] { pc.GetXP (), pc.GetPLEVEL () });
	}

	[Fact]
	public void DistanceCullingFollowsThePlayer () {
		Begin (3);
		Play ("wait 0.2");
		Assert.NotNull (Find ("Tree1"));
		Assert.NotNull (Find ("Dog1"));
		Assert.Null (Find ("Tree2"));
		Assert.Null (Find ("Dog2"));
		Assert.Null (Find ("Bird2"));
		// Moving the transform directly skips the joystick. The culling is expected to follow
		// within a few frames.
		pc.player.transform.position = new Vector3 (0, 0, 100);
		Play ("wait 0.2");
		Assert.NotNull (Find ("Tree2"));
		Assert.NotNull (Find ("Dog2"));
		Assert.Null (Find ("Tree1"));

		// A scene with none of the three tags still runs its frames.
		Scene.Unload ();
		// The GameObject constructor adds the object to the emptied scene, so Load and Frame run
		// it alone. The test passes if no exception is thrown.
		optimizeLOD alone = new GameObject ("LOD").AddComponent<optimizeLOD> ();
		alone.on = true;
		alone.iupd = 2;
		Scene.Load ();
		Scene.Frame (0.1f);
	}
}
