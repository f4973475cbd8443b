/// <summary>
/// Ids of the game's sounds and music.
/// </summary>
public enum SndIdGame
{
	SND_NONE,
	SND_POP_UP_IN,
	SND_CLAIM_MISSION,
	SND_MUSIC_HOME_THEME_OPENING,
	SND_MUSIC_HOME_THEME,
	SND_MUSIC_TUTORIAL_THEME,
	SND_MUSIC_COMIC_THEME,
	SND_MUSIC_BATTLE_THEME
}
