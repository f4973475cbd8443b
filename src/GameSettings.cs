using System;
using UnityEngine;


/// <summary>
/// Class that stores and manages general game settings.
/// </summary>
public class GameSettings {
	#region Constants
	private const string LANGUAGE_GERMAN = "de-DE";
	private const string LANGUAGE_ENGLISH = "en-US";
    private const string LANGUAGE_SPANISH = "es-ES";
    private const string LANGUAGE_FRENCH = "fr-FR";
    private const string LANGUAGE_JAPANESE = "ja-JP";
    private const string LANGUAGE_RUSSIAN = "ru-RU";
    #endregion
    #region Attributes
	private static GameSettings instance;
	public bool skipAnimations;
	public bool skipCritical;
	public bool skipCinematic;
	public bool disableShake;
    public bool autoBossBattle;
	public string language = LANGUAGE_ENGLISH;
	public bool pushNotificationsPermissionRequested;
	
	public SortingHeroesTypes heroesSortingType = SortingHeroesTypes.Quality;

	/// <summary>
	/// Ids must not contain commas, because the list is saved as one comma-joined string and split
	/// again on load.
	/// </summary>
	public string[] chatBlockedPlayers = new string[]{};

	public static GameSettings Instance {
		get {
			if (instance == null) {
				instance = new GameSettings();
			}
			return instance;
		}
	}
	#endregion
	
	#region Methods
	/// <summary>
	/// Bools are stored as 1 or 0, and the sort type as its enum's integer value. The closing Save
	/// call writes everything in one go.
	/// </summary>
	public void SaveSettings() {
		SetBool("SkipAnimations", skipAnimations);
		SetBool("SkipCritical", skipCritical);
		SetBool("SkipCinematic", skipCinematic);
		SetBool("DisableShake", disableShake);
        SetBool("AutoBossBattle", autoBossBattle);
		SetBool("PushNotificationsPermissionRequested", pushNotificationsPermissionRequested);
		PlayerPrefsWrapper.SetString("Language", language);
		PlayerPrefsWrapper.SetInt("HeroesSortingType", (int)heroesSortingType);
		PlayerPrefsWrapper.SetString("ChatBlockedPlayers", string.Join(",", chatBlockedPlayers));
		PlayerPrefsWrapper.Save();
	}

	public void LoadSettings() {
		skipAnimations = GetBool("SkipAnimations");
		skipCritical = GetBool("SkipCritical");
		skipCinematic = GetBool("SkipCinematic");
		disableShake = GetBool("DisableShake");
        autoBossBattle = GetBool("AutoBossBattle");
		pushNotificationsPermissionRequested = GetBool("PushNotificationsPermissionRequested");
		// Quality is the default when nothing is stored. The stored int is cast straight to
		// SortingHeroesTypes, so it depends on that enum's numbering.
		heroesSortingType = (SortingHeroesTypes)PlayerPrefsWrapper.GetInt("HeroesSortingType", (int)SortingHeroesTypes.Quality);
		
		language = PlayerPrefsWrapper.GetString("Language");
		// With no stored language, English is chosen and saved at once. This also writes back
		// every setting just loaded.
		if(string.IsNullOrEmpty(language)){
			language = GetLanguageFromSystemLanguage();
			SaveSettings();
		}
		// RemoveEmptyEntries makes an empty stored string give an empty list rather than one empty
		// id.
		chatBlockedPlayers = PlayerPrefsWrapper.GetString("ChatBlockedPlayers").Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
	}
	
	private static string GetLanguageFromSystemLanguage(){
		return LANGUAGE_ENGLISH;
	}

	/// <summary>
	/// Sets the value of a boolean option in PlayerPrefs, using 1 for true and 0 for false.
	/// </summary>
	/// <param name='key'>
	/// PlayerPrefs key.
	/// </param>
	/// <param name='value'>
	/// Boolean value.
	/// </param>
	private void SetBool(string key, bool value) {
		UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
	
	/// <summary>
	/// Gets a boolean value from PlayerPrefs where 0 is false and any other number is true.
	/// </summary>
	/// <returns>
	/// The boolean value represented by the requested key.
	/// </returns>
	/// <param name='key'>
	/// PlayerPrefs key.
	/// </param>
	private bool GetBool(string key) {
		int value = PlayerPrefsWrapper.GetInt(key);
		
		if (value == 0) {
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Ids already present are ignored, so the list never holds duplicates.
	/// </summary>
	public void AddBlockedPlayerId(string playerId){
		
		if(Array.IndexOf(chatBlockedPlayers,playerId) < 0){
			Array.Resize(ref chatBlockedPlayers,chatBlockedPlayers.Length+1);
			chatBlockedPlayers[chatBlockedPlayers.Length-1] = playerId;
		}
	}
	
	/// <summary>
	/// The removed id is replaced by the last one, so order changes. Removing a from [a,b,c] gives
	/// [c,b]. Absent ids are ignored.
	/// </summary>
	public void RemoveBlockedPlayerId(string playerId){
		int index = Array.IndexOf(chatBlockedPlayers,playerId);
		if(index >= 0){
			chatBlockedPlayers[index] = chatBlockedPlayers[chatBlockedPlayers.Length-1];
			Array.Resize(ref chatBlockedPlayers,chatBlockedPlayers.Length-1);
		}
	}
	#endregion
}
