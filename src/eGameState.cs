/// <summary>
/// The game's states, in this order: cGameCamera follows the run from STATE_PLAYING to STATE_DEAD.
/// </summary>
public enum eGameState
{
	STATE_MAIN_MENU,
	STATE_CREDITS,
	STATE_CHARACTER_SELECT,
	STATE_SPECIAL_PURCHASE,
	STATE_PLAYING,
	STATE_PAUSED,
	STATE_DYING,
	STATE_DEAD,
	STATE_GATCHA,
	STATE_GIFT,
	STATE_SHARE,
	STATE_MESSAGE,
}
