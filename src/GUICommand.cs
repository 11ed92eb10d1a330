/*
 * Enumerates seventeen GUI commands; none is 0 and so is the enum's default value.
 */
using UnityEngine;

public enum GUICommand
{
	none,
	loadLevel,
	replayLevel,
	continueGame,
	pausegame,
	mainmenu,
	fullscreenon,
	fullscreenoff,
	chooseboy,
	choosegirl,
	soundson,
	soundsoff,
	resetscore,
	outanimatic,
	endgamescreen,
	mainmenupause,
	teamselected
}
