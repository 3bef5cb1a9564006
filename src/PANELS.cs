/// <summary>
/// mainMenu is the same value as end: UI broadcasts end for EndPanel, which is the main menu, and
/// SkullMainScreenAnimation waits for mainMenu.
/// </summary>
public enum PANELS
{
	end,
	challenge,
	game,
	gift,
	practice,
	settings,
	hats,
	gamemodes,
	newhat,
	mainMenu = end
}
