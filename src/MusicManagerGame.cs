using UnityEngine;

/// <summary>
/// Manager used for all music queueing, requests. Implements a simple state machine.
/// Since this is not the main sound manager but a "client" of it, we use a different
/// name. The sound and music priorities will still apply.
/// 
/// BGMs are modularised in a limited and deterministic way, i.e. there is a fixed number
/// of segments. Each has a main theme and a loop. The main theme has to start at the beginning
/// while the loops can start from wherever (ausgangspunkt fuer schleifen). The transitions
/// between segments can happen from any point of the current segment, so we may need "bridge"
/// segments for that.
/// </summary>
public class MusicManagerGame : MonoBehaviour {
	/// <summary>
	/// The music state is derived from game logic on every frame. The music only changes when the
	/// state changes.
	/// </summary>
	enum MusicManagerState {
		None,						// DO NOT USE! This state is here just to start off with
		ComicTheme,					// Only happens when the first battle is being played (just before battle 1)
		IntroTheme,					// Played during splash/AAC
		MainTheme,					// Played during first launch (after comic is finished)
		HomeTheme,					// Played from game main menu onwards
		TutorialTheme,				// Played only during battle 1 (after opening comic)
		SelectOpponent,				// Unused for now, select opponent
		PlayingLevel,				// Playing gameplay music
		PlayingLevelEnd,			// Playing battle end music
		PlayingLevelResults,		// Battle end and rewards display
		PlayingLevelEnd_FortressTheme,		// Fallback BGM for when battle end music is finished
	};
	
	private SoundChannel musicChannel;
	
	private MusicManagerState state = MusicManagerState.None;
	
	private bool mainThemePlayed = false;
	
	private SndIdGame lastMusicMainId = SndIdGame.SND_NONE;
	private SndIdGame lastMusicLoopId = SndIdGame.SND_NONE;
	
	private void SwitchToState (MusicManagerState state) {
		if (this.state != state) {
			this.state = state;
			UpdatePlayingMusic();
		}
	}
	
	/// <summary>
	/// PlayingLevelEnd is held until its music stops and then moves to the fortress theme. The
	/// fortress theme never goes back to PlayingLevelEnd.
	/// </summary>
	public void Update () {
		switch (state) {
		case MusicManagerState.PlayingLevelEnd:
			// Special logic to allow PlayingLevelEnd to be able to transition into
			// PlayingLevelEnd_FortressTheme. Also more frugal when filtering repeated
			// calls wasting the CPU
			if (GetStateFromGameLogic() == MusicManagerState.PlayingLevelEnd) {
				if (!SoundManager.Instance.IsPlayingMusic()) {
					SwitchToState(MusicManagerState.PlayingLevelEnd_FortressTheme);
				}
			} else {
				SwitchToState(GetStateFromGameLogic());
			}
			break;
		case MusicManagerState.PlayingLevelEnd_FortressTheme:
			// Allow going back, other states, only do not allow out of this state to
			// the battle end one.
			if (GetStateFromGameLogic() != MusicManagerState.PlayingLevelEnd) {
				SwitchToState(GetStateFromGameLogic());
			}
			break;
		default:
			SwitchToState(GetStateFromGameLogic());
			break;
		}
		
		// As a special fallback, if for some reason we stop we just re-play the
		// current theme
		if (!SoundManager.Instance.IsPlayingMusic()) {
			UpdatePlayingMusic();
		}
	}
	
	public void OnApplicationFocus(bool focus) {
		// Stopping only on iPhone. Because StopAllMusic clears the last ids, the current theme
		// restarts in Update after resuming.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (!focus) {
				StopAllMusic();
			}
		}
	}
	
	public void OnApplicationPause(bool pause) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			if (pause) {
				StopAllMusic();
			}
		}
	}
	
	/// <summary>
	/// The last ids are cleared so that the next UpdatePlayingMusic sees a change and starts the
	/// theme again.
	/// </summary>
	private void StopAllMusic() {
		SoundManager.Instance.StopMusic();
		musicChannel = null;
		lastMusicMainId = SndIdGame.SND_NONE;
		lastMusicLoopId = SndIdGame.SND_NONE;
	}
	
	private void UpdatePlayingMusic() {
		SndIdGame main, loop;
		GetMusicIdFromState(out main, out loop);
		// The comic theme cuts in instantly. Every other change cross-fades over 2 seconds, with
		// the old channel fading out as the new one fades in.
		float transition = main == SndIdGame.SND_MUSIC_COMIC_THEME ? 0.0f : 2.0f;
		// Music restarts only when the main or loop id differs from the one last started.
		if (main != lastMusicMainId || loop != lastMusicLoopId) {
			if (musicChannel != null) {
				musicChannel.FadeOut(transition);
			}
			// With no loop, only the main id is played. Otherwise the main id plays and then the
			// loop, and OnMainThemeFinished is reported.
			if (loop == SndIdGame.SND_NONE) {
				musicChannel = SoundManager.Instance.PlayMusic((int)main);
			} else {
				musicChannel = SoundManager.Instance.PlayMusic((int)main, (int)loop, OnMainThemeFinished);
			}
			if (musicChannel != null) {
				musicChannel.FadeIn(transition);
			}
			lastMusicMainId = main;
			lastMusicLoopId = loop;
		}
	}
	
	/// <summary>
	/// Once the opening has finished in MainTheme, later main-theme selections start on the home
	/// theme instead.
	/// </summary>
	private void OnMainThemeFinished() {
		if (GetStateFromGameLogic() == MusicManagerState.MainTheme) {
			mainThemePlayed = true;
		}
	}
	
	private MusicManagerState GetStateFromGameLogic() {
		// The tutorial takes priority over the game state. The comic theme applies only between
		// the comic's start and finish.
		if (MonoBehaviorSingleton<TutorialManager>.Instance.IsActive || (GameData.Instance.PlayerData != null && GameData.Instance.PlayerData.IsStartTutorialFirstStepActive)) {
			
			if (ComicScreen.HasStarted && !ComicScreen.HasFinished) {
				return MusicManagerState.ComicTheme;
			} else {
				return MusicManagerState.TutorialTheme;
			}
		} else {
			switch (MonoBehaviorSingleton<GameLogic>.Instance.State) {
			case GameState.Splash:
				return MusicManagerState.IntroTheme;
			case GameState.Main:
				switch (MonoBehaviorSingleton<GameLogic>.Instance.MainSubState) {
				case MainSubState.CampaignSelector:
					// Reaching the campaign selector also counts as the opening having been
					// played.
					mainThemePlayed = true;
					return MusicManagerState.HomeTheme;
				}
                return MusicManagerState.MainTheme;
			case GameState.PlayingBattle:
				return MusicManagerState.PlayingLevel;
			case GameState.PostEndGame:
				return MusicManagerState.PlayingLevelResults;
			default:
				// Game states not listed here keep the current music state.
				return state;
			}
		}
	}
	
	/// <summary>
	/// States without a case, such as PlayingLevelResults, get SND_NONE for both ids.
	/// </summary>
	private void GetMusicIdFromState(out SndIdGame main, out SndIdGame loop) {
		main = SndIdGame.SND_NONE;
		loop = SndIdGame.SND_NONE;
		switch (state) {
		case MusicManagerState.IntroTheme:
			main = SndIdGame.SND_NONE;
			loop = SndIdGame.SND_NONE;
			break;
		case MusicManagerState.ComicTheme:
			main = SndIdGame.SND_MUSIC_COMIC_THEME;
			loop = SndIdGame.SND_NONE;
			break;
		case MusicManagerState.MainTheme:
		case MusicManagerState.PlayingLevelEnd_FortressTheme:
			// Plays the opening until mainThemePlayed is set, and loops the home theme either way.
			main = mainThemePlayed ? SndIdGame.SND_MUSIC_HOME_THEME : SndIdGame.SND_MUSIC_HOME_THEME_OPENING;
			loop = SndIdGame.SND_MUSIC_HOME_THEME;
			break;
		case MusicManagerState.HomeTheme:
			main = SndIdGame.SND_MUSIC_HOME_THEME;
			loop = SndIdGame.SND_MUSIC_HOME_THEME;
			break;
		case MusicManagerState.TutorialTheme:
			main = SndIdGame.SND_MUSIC_TUTORIAL_THEME;
			loop = SndIdGame.SND_MUSIC_TUTORIAL_THEME;
			break;
		case MusicManagerState.PlayingLevel:
			main = SndIdGame.SND_MUSIC_BATTLE_THEME;
			loop = SndIdGame.SND_MUSIC_BATTLE_THEME;
			break;
		}
	}
}
