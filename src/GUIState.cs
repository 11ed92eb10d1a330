/*
 * Lists eighteen GUI screens and alert dialogs, with none at 0 as the default value.
 */
using UnityEngine;

public enum GUIState
{
	none,
	mainMenu,
	howToPlay,
	characterSelectMenu,
	alertEndLevelWinExit,
	inGame,
	endLevelWin,
	endGame,
	loadingLevel,
	pausedGame,
	mainmenusettings,
	alertEraseSaves,
	errorloadinglevel,
	endLevelLoose,
	animatic,
	endGameAnimatic,
	alertMainMenu,
	teamselect
}
