/// <summary>
/// The player's data that one level hands on to the next through the save.
/// </summary>
public class PlayerInfo {
	public int XP;
	public int PLEVEL;
	public int PHEALTH;
	public int PENERGY;
	public int PFOOD;
	public int LevelCurrent;
}
