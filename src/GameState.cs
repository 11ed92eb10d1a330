/// <summary>
/// Lists eleven overall game states; intro is 0 and so is the default value.
/// </summary>
public enum GameState
{
	intro,
	mainMenu,
	inGame,
	endLevelWin,
	endGame,
	loadingLevel,
	preinGame,
	loadinglevelerror,
	looseLevel,
	winlevel,
	endLevelLoose
}
