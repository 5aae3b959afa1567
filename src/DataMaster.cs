/// <summary>
/// The game's shared enums. Values that are stored or used as indices keep fixed numbers: the five
/// colours are 0 to 4 (sprite arrays and jail slots are indexed by them), End closes each list and
/// doubles as its count, and LanguageType is saved as an int in PlayerPrefs.
/// </summary>
namespace DataMaster
{
	// Bomb sorts right after the colours, so the touch test (value 6 or less) reaches bombs, while
	// Link and UFO sort after Bomb and stay chainable by their own checks. Boss sorts after UFO:
	// a boss spreads frogs and ice onto the types up to UFO around it, itself not among them.
	public enum BallType { Yellow, Green, Blue, Puple, White, Bomb, Rock, Drop, Link, Lock, Reaper, UFO, Boss, Over, End }

	public enum BombType { BombS, BombM, BombL, BombXL, End }

	public enum BossType { Normal, Water, Ice, End }

	public enum GoalType { Star, Special, Score, Boss, Rock, Bat, Ghost, Jelly, Drop, UFO, Over, Combo, ClearAllStar, Frog, Ice, SpiderWeb, Jail, Reaper, TimeBomb }

	// BombS is no item button: it comes after End so the five item slots keep their numbers.
	public enum ItemType { Hammer, Rainbow, Pallette, Bomb, BombM, End, BombS }

	public enum LanguageType { English, Korean, ChineseSm, ChineseTr, Japanese, Spanish, Portuguese, Russian, Italian, German, French, Indonesian, Thai, Arabic, Vietnamese }

	public enum LimitType { Turn, Time, Score, End }

	public enum MapType { Normal, Special1, Special2, Special3, End }

	public enum RankGameType { TurnScore, TurnLink, TimeScore, TimeLink, Combo, End }

	public enum AdRequestType { ContinueGame, ReceiveGold, HeartCharge }

	public enum KillEffectType { Good, Excellent, Amazing, Perfect }

	// Tutorial objects named by kind; the numbered ones are reached by index.
	public enum TutoObjType { ForceButton, ItemRainbow }

	public enum TutoFocusObjType { B, U }

	public enum TutoSmallObjType { Bomb }
}
