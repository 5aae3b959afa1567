using System;
using System.Collections.Generic;
using UnityEngine;
using DataMaster;

/// <summary>
/// The stage table: limits, goals, obstacle counts and board sector masks for every stage and
/// mission step, read from Resources/StageData, a comma-separated text with one row per stage and
/// step and a header row naming the columns. Lists inside a cell are separated by spaces; stages
/// 9901 to 9905 are the rank modes.
/// </summary>
public class DBManager : MonoBehaviour {
	private static DBManager instance;

	// A stage the table lacks plays the rows of stage ((n - 1) mod 50) + 1, so stages 51 to 2400
	// cycle through the first fifty, which are all in the table.
	private const int stageCycle = 50;

	// Colour lists hold one entry per colour, Yellow to White.
	private const int colourCount = (int)BallType.White + 1;

	// Time bomb entries come in three countdown bands of five colours
	// (GameMaster.SectorsAndAttacks.cs), then the countdown of each band, which the board's first
	// time bomb and the later ones start from.
	private const int timeBombTypeCount = 18;

	// Frogs and ice come in three kinds each.
	private const int frogTypeCount = 3;
	private const int iceTypeCount = 3;

	private Dictionary<string, int> columns;
	private Dictionary<int, SortedList<int, string[]>> stageRows;

	public static DBManager getInstance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(DBManager)) as DBManager;
			}
			return instance;
		}
	}

	#region Table
	/// <summary>
	/// Read on the first question rather than in Awake, so no caller depends on which object
	/// wakes first.
	/// </summary>
	private void LoadTable () {
		TextAsset table = Resources.Load ("StageData") as TextAsset;
		string[] lines = table.text.Split ('\n');

		string[] header = lines[0].Trim ().Split (',');
		columns = new Dictionary<string, int> ();
		for (int i = 0; i < header.Length; i++) {
			columns[header[i]] = i;
		}

		stageRows = new Dictionary<int, SortedList<int, string[]>> ();
		for (int i = 1; i < lines.Length; i++) {
			string line = lines[i].Trim ();
			if (line.Length == 0)
				continue;

			string[] cells = line.Split (',');
			int stage = int.Parse (cells[columns["Stage"]]);
			if (!stageRows.ContainsKey (stage))
				stageRows[stage] = new SortedList<int, string[]> ();
			stageRows[stage].Add (int.Parse (cells[columns["Step"]]), cells);
		}
	}

	private SortedList<int, string[]> GetStageRows (int stageNum) {
		if (stageRows == null)
			LoadTable ();

		SortedList<int, string[]> rows;
		if (!stageRows.TryGetValue (stageNum, out rows))
			rows = stageRows[(stageNum - 1) % stageCycle + 1];
		return rows;
	}

	private string GetCell (int stageNum, int missionStep, string column) {
		return GetStageRows (stageNum)[missionStep][columns[column]];
	}

	private int GetInt (int stageNum, int missionStep, string column) {
		return int.Parse (GetCell (stageNum, missionStep, column));
	}

	/// <summary>
	/// A fresh array on every call, padded with zeros to the length its callers index: callers keep
	/// and change these arrays (SetBallTypePercent writes the boosted weights back into its list).
	/// </summary>
	private int[] GetList (int stageNum, int missionStep, string column, int length) {
		int[] list = new int[length];
		string[] values = GetCell (stageNum, missionStep, column).Split (' ');
		for (int i = 0; i < values.Length; i++) {
			list[i] = int.Parse (values[i]);
		}
		return list;
	}
	#endregion

	#region Stage structure
	/// <summary>
	/// The number of mission steps after the first, so a stage of three steps answers 2.
	/// </summary>
	public int GetStepCount (int stageNum) {
		return GetStageRows (stageNum).Count - 1;
	}

	public LimitType GetLimitType (int stageNum, int missionStep) {
		return (LimitType)Enum.Parse (typeof(LimitType), GetCell (stageNum, missionStep, "Limit"));
	}

	/// <summary>
	/// Turns or seconds, as the limit type says. Only the first step's value is played: later steps
	/// carry over what is left.
	/// </summary>
	public int GetLimitValue (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "LimitValue");
	}

	public int GetMapType (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "Map");
	}

	public HashSet<GoalType> GetGoalType (int stageNum, int missionStep) {
		HashSet<GoalType> goalTypes = new HashSet<GoalType> ();
		string[] names = GetCell (stageNum, missionStep, "Goals").Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < names.Length; i++) {
			goalTypes.Add ((GoalType)Enum.Parse (typeof(GoalType), names[i]));
		}
		return goalTypes;
	}

	public int GetBallCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "Balls");
	}

	/// <summary>
	/// Spawn weight per colour: 0 leaves the colour out, 200 is the base, and more than 200 marks a
	/// colour that is boosted after repeated fails.
	/// </summary>
	public int[] GetStarPerList (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "StarPer", colourCount);
	}

	/// <summary>
	/// A seven-digit code: a leading 1, up to three board cells (1 to 9, 0 for none), then the wall
	/// type of each cell; 0 builds no wall.
	/// </summary>
	public int GetWallCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "Wall");
	}
	#endregion

	#region Score goals
	public int GetMaxScore (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "MaxScore");
	}

	public int GetGoalScore (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "GoalScore");
	}

	public int GetComboGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "ComboGoal");
	}
	#endregion

	#region Colour and bomb goals
	// Both colour lists are indexed by BallType value over the whole enum, so they run to End.
	public int[] GetStarGoalList (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "StarGoal", (int)BallType.End);
	}

	/// <summary>
	/// 1 for each colour the step asks to clear from the board entirely.
	/// </summary>
	public int[] GetClearStarList (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "ClearStar", (int)BallType.End);
	}

	public int[] GetSpecialGoalList (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "SpecialGoal", (int)BombType.End);
	}
	#endregion

	#region Obstacle goals
	public int GetRockGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "RockGoal");
	}

	public int GetBatGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "BatGoal");
	}

	public int GetGhostGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "GhostGoal");
	}

	public int GetJellyGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "JellyGoal");
	}

	public int GetFrogGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "FrogGoal");
	}

	public int[] GetFrogCount (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "FrogCount", frogTypeCount);
	}

	public int GetIceGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "IceGoal");
	}

	public int[] GetIceCount (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "IceCount", iceTypeCount);
	}

	public int GetWebGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "WebGoal");
	}

	public int GetJailGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "JailGoal");
	}

	/// <summary>
	/// Jailed balls per colour; the list takes the place of a field sized to BallType.End.
	/// </summary>
	public int[] GetJailCounts (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "JailCounts", (int)BallType.End);
	}

	public int GetReaperGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "ReaperGoal");
	}

	public int GetTimeBombGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "TimeBombGoal");
	}

	/// <summary>
	/// Time bombs per entry: entry i is colour i mod 5 in countdown band i / 5.
	/// </summary>
	public int[] GetTimeBombCounts (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "TimeBombCounts", timeBombTypeCount);
	}

	public int GetDropGoalCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "DropGoal");
	}

	/// <summary>
	/// One character per drop in creation order; '1' makes that drop the big kind.
	/// </summary>
	public string GetDropType (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "DropType");
	}

	/// <summary>
	/// Drops made at the start; 0 makes one for every drop goal.
	/// </summary>
	public int GetDropStartCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "DropStart");
	}
	#endregion

	#region Boss, UFO and over-link goals
	public int GetBossHp (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "BossHp");
	}

	public int GetBossCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "BossCount");
	}

	/// <summary>
	/// 'A' normal, 'B' water, 'C' ice; '0' where the step has no boss.
	/// </summary>
	public char GetBossType (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "BossType")[0];
	}

	/// <summary>
	/// The shield of a normal boss: 'A', 'B', 'C' for the small, medium and large bomb; '0' for
	/// none.
	/// </summary>
	public char GetSpecialBossType (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SpecialBossType")[0];
	}

	public int GetUFOHp (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "UFOHp");
	}

	/// <summary>
	/// UFOs per colour.
	/// </summary>
	public int[] GetUFOGoalList (int stageNum, int missionStep) {
		return GetList (stageNum, missionStep, "UFOGoal", colourCount);
	}

	public int GetOverGoal (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "OverGoal");
	}

	/// <summary>
	/// The link length that counts toward the over goal; 0 where the step has none.
	/// </summary>
	public int GetOverCount (int stageNum, int missionStep) {
		return GetInt (stageNum, missionStep, "OverCount");
	}
	#endregion

	#region Block sectors
	// Nine characters over the 3x3 board sectors, top row first: '1' lets the obstacle be placed
	// there, and "222222222" means every sector.
	public string GetBlockSectorBox (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorBox");
	}

	public string GetBlockSectorBat (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorBat");
	}

	public string GetBlockSectorGhost (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorGhost");
	}

	public string GetBlockSectorJelly (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorJelly");
	}

	public string GetBlockSectorBoss (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorBoss");
	}

	public string GetBlockSectorUFO (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorUFO");
	}

	public string GetBlockSectorWater1 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorWater1");
	}

	public string GetBlockSectorWater2 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorWater2");
	}

	public string GetBlockSectorWater3 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorWater3");
	}

	public string GetBlockSectorIce1 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorIce1");
	}

	public string GetBlockSectorIce2 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorIce2");
	}

	public string GetBlockSectorIce3 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorIce3");
	}

	public string GetBlockSectorWeb (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorWeb");
	}

	public string GetBlockSectorJail (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorJail");
	}

	public string GetBlockSectorTimeBomb1 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorTimeBomb1");
	}

	public string GetBlockSectorTimeBomb2 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorTimeBomb2");
	}

	public string GetBlockSectorTimeBomb3 (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorTimeBomb3");
	}

	public string GetBlockSectorSnow (int stageNum, int missionStep) {
		return GetCell (stageNum, missionStep, "SectorSnow");
	}
	#endregion
}
