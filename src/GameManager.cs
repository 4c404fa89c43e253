using UnityEngine;

/// <summary>
/// Holds the game state, the joystick and the player's data, and keeps that data in the save.
/// </summary>
public class GameManager : MonoBehaviour {

	public enum GameState { start, Pause, win, lose }

	public GameState gameState = GameState.start;

	// Made with the manager, since PlayerController.Awake may run before this object's own Awake.
	public PlayerInfo playerInfo = new PlayerInfo ();

	// Set by the touch joystick: x turns, y runs or backs off, each from -1 to 1.
	public Vector2 JoyPos;

	public void LoadPlayerData () {
		playerInfo.XP = PlayerPrefs.GetInt ("XP");
		playerInfo.PLEVEL = PlayerPrefs.GetInt ("PLEVEL");
		playerInfo.PHEALTH = PlayerPrefs.GetInt ("PHEALTH");
		playerInfo.PENERGY = PlayerPrefs.GetInt ("PENERGY");
		playerInfo.PFOOD = PlayerPrefs.GetInt ("PFOOD");
		playerInfo.LevelCurrent = PlayerPrefs.GetInt ("LevelCurrent", 1);
	}

	// The level's scene unloads: what it ended with, and what the win screen bought, reaches the next start.
	void OnDestroy () {
		PlayerPrefs.SetInt ("XP", playerInfo.XP);
		PlayerPrefs.SetInt ("PLEVEL", playerInfo.PLEVEL);
		PlayerPrefs.SetInt ("PHEALTH", playerInfo.PHEALTH);
		PlayerPrefs.SetInt ("PENERGY", playerInfo.PENERGY);
		PlayerPrefs.SetInt ("PFOOD", playerInfo.PFOOD);
		PlayerPrefs.SetInt ("LevelCurrent", playerInfo.LevelCurrent);
	}

	// Game time stops while paused.
	public void ChangeState (string s) {
		gameState = (GameState)System.Enum.Parse (typeof (GameState), s);
		Time.timeScale = gameState == GameState.Pause ? 0 : 1;
	}

	public void Win () {
		gameState = GameState.win;
		playerInfo.LevelCurrent++;
	}

	public void Lose () {
		gameState = GameState.lose;
	}
}
