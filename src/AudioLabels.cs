/// <summary>
/// The label of every clip the scripts play; each value is the label an AudioClipInfo holds in
/// SoundController.globalAudioList.
/// </summary>
public class AudioLabels {
	/// <summary>
	/// Every value is spelled exactly like its constant's name, so a label written out as a literal
	/// elsewhere still matches. Keep the two identical when adding a label.
	/// </summary>
	public const string ARROW_CORRECT = "ARROW_CORRECT";
	public const string ARROW_DOWN = "ARROW_DOWN";
	public const string ARROW_LEFT = "ARROW_LEFT";
	public const string ARROW_RIGHT = "ARROW_RIGHT";
	public const string ARROW_UP = "ARROW_UP";
	public const string ARROW_WRONG = "ARROW_WRONG";
	public const string BUTTON_CLICK = "BUTTON_CLICK";
	public const string CAREFUL = "CAREFUL";
	public const string CHAR_OUCH = "CHAR_OUCH";
	public const string CHAR_OUCH_END = "CHAR_OUCH_END";
	public const string DUNK_CHEERS = "DUNK_CHEERS";
	public const string ENDGAME_MUSIC = "ENDGAME_MUSIC";
	public const string ENDLEVEL_LOOSE = "ENDLEVEL_LOOSE";
	public const string ENDLEVEL_MUSIC = "ENDLEVEL_MUSIC";
	public const string ENDLEVEL_WIN = "ENDLEVEL_WIN";
	/// <summary>
	/// The constants are sorted in ordinal (ASCII) order, where '_' comes after the capital
	/// letters. That is why END_AWESOME follows ENDLEVEL_WIN rather than ENDGAME_MUSIC. Keep new
	/// labels in that order.
	/// </summary>
	public const string END_AWESOME = "END_AWESOME";
	public const string END_DIDIT = "END_DIDIT";
	public const string END_NICE = "END_NICE";
	public const string END_OK = "END_OK";
	public const string END_PRACTICE = "END_PRACTICE";
	public const string ENEMY_GO = "ENEMY_GO";
	public const string ENEMY_POP = "ENEMY_POP";
	public const string ENEMY_PUSH = "ENEMY_PUSH";
	/// <summary>
	/// Each label is a const, so its value is built into the calling code at compile time. A caller
	/// in another assembly sees a changed value only after that assembly is rebuilt.
	/// </summary>
	public const string INGAME_REDYGO = "INGAME_REDYGO";
	public const string INIT_ROBOT_ANGRY = "INIT_ROBOT_ANGRY";
	public const string INIT_ROBOT_CONFIDENT = "INIT_ROBOT_CONFIDENT";
	public const string INIT_ROBOT_MENANCING = "INIT_ROBOT_MENANCING";
	public const string JUMP = "JUMP";
	public const string LEVEL_UP = "LEVEL_UP";
	public const string LOADING = "LOADING";
	public const string MAINMENU = "MAINMENU";
	public const string NEW_HIGH_SCORE = "NEW_HIGH_SCORE";
	public const string POWERUP_COLLECTED = "POWERUP_COLLECTED";
	public const string PREDUNK = "PREDUNK";
	public const string SCORE_COUNT = "SCORE_COUNT";
	public const string SLIDE = "SLIDE";
	public const string SUPER_JUMP = "SUPER_JUMP";
	public const string WATCHOUT = "WATCHOUT";
}
