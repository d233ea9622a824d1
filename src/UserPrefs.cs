/*
 * Keeps the player's progress, purchases and settings in static fields and copies them to and from
 * PlayerPrefs. Save stores each field under a key spelled like the field, packs the bool arrays as
 * comma lists and the decoration table as sorted name=flag pairs, then flushes to disk. Load reads
 * the same keys and formats back, so the two must change together. Until Load runs, every field
 * holds its initializer value. isAmazonBuild and canRecord are never written or read by either.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The saved player state. Save writes every saved field through PlayerPrefs; Load reads them back
/// and takes the default for any key never saved.
/// </summary>
public static class UserPrefs {

	public static int totalCoins = 0;
	public static int totalGems = 0;
	public static int totalScore = 0;
	public static int coinsCollected = 0;
	public static int gemsCollected = 0;
	public static int currentEpisode = 1;
	public static int playerID = 0;
	public static int currentStoreMenuScreen = 0;

	// Four dogs; only the first is free.
	public static bool[] playerUnlockArray = { true, false, false, false };

	// Next challenge index per area (1..10 are areas 0..9, 11 the tutorial row).
	public static int currentChallenge1 = 0;
	public static int currentChallenge2 = 0;
	public static int currentChallenge3 = 0;
	public static int currentChallenge4 = 0;
	public static int currentChallenge5 = 0;
	public static int currentChallenge6 = 0;
	public static int currentChallenge7 = 0;
	public static int currentChallenge8 = 0;
	public static int currentChallenge9 = 0;
	public static int currentChallenge10 = 0;
	public static int currentChallenge11 = 0;

	// Set per area once each of its challenges was played, from then on they come at random.
	public static bool[] randomizeLocationChallenge = new bool[11];

	// Keyed by the prop's object name, as DecorationController reads it; the names come first, as
	// static fields are set in order.
	static readonly string[] decorationNames = { "Mirror", "piano", "linen_cabinet", "linen_cabinet1", "Settee", "MermaidBed" };
	public static Hashtable decorationPropsUnlockArray = DefaultDecorations ();

	public static bool isMusic = true;
	public static bool isSound = true;
	public static bool isRatesUS = false;
	public static bool isIgnoreAds = false;
	public static bool isCoinsPurchsed = false;
	public static bool isRadarAppearingFirstTime = false;
	public static bool isTutorialFinished = false;
	public static bool gemAwardedOnTwitterShare = false;
	public static bool isFbFan = false;
	public static bool isTwitterAnnouncer = false;

	// Build facts, not saved: this build is not the other store's, and it has no recording service.
	public static bool isAmazonBuild = false;
	public static bool canRecord = false;

	/// <summary>
	/// Builds a new table with every name in decorationNames mapped to false (locked). Load starts
	/// from it, so a prop missing from the saved text stays locked and a saved name not in the list
	/// is still added.
	/// </summary>
	static Hashtable DefaultDecorations () {
		Hashtable props = new Hashtable ();
		foreach (string prop in decorationNames) {
			props [prop] = false;
		}
		return props;
	}

	/// <summary>
	/// Each key string is what Load asks for; renaming one here or there makes older saves fall
	/// back to the default for that field.
	/// </summary>
	public static void Save () {
		PlayerPrefs.SetInt ("totalCoins", totalCoins);
		PlayerPrefs.SetInt ("totalGems", totalGems);
		PlayerPrefs.SetInt ("totalScore", totalScore);
		PlayerPrefs.SetInt ("coinsCollected", coinsCollected);
		PlayerPrefs.SetInt ("gemsCollected", gemsCollected);
		PlayerPrefs.SetInt ("currentEpisode", currentEpisode);
		PlayerPrefs.SetInt ("playerID", playerID);
		PlayerPrefs.SetInt ("currentStoreMenuScreen", currentStoreMenuScreen);
		PlayerPrefs.SetString ("playerUnlockArray", JoinBools (playerUnlockArray));

		PlayerPrefs.SetInt ("currentChallenge1", currentChallenge1);
		PlayerPrefs.SetInt ("currentChallenge2", currentChallenge2);
		PlayerPrefs.SetInt ("currentChallenge3", currentChallenge3);
		PlayerPrefs.SetInt ("currentChallenge4", currentChallenge4);
		PlayerPrefs.SetInt ("currentChallenge5", currentChallenge5);
		PlayerPrefs.SetInt ("currentChallenge6", currentChallenge6);
		PlayerPrefs.SetInt ("currentChallenge7", currentChallenge7);
		PlayerPrefs.SetInt ("currentChallenge8", currentChallenge8);
		PlayerPrefs.SetInt ("currentChallenge9", currentChallenge9);
		PlayerPrefs.SetInt ("currentChallenge10", currentChallenge10);
		PlayerPrefs.SetInt ("currentChallenge11", currentChallenge11);
		PlayerPrefs.SetString ("randomizeLocationChallenge", JoinBools (randomizeLocationChallenge));

		// Written as "Mirror=1;piano=0;...", sorted so that the file reads the same every time.
		List<string> names = new List<string> ();
		foreach (object name in decorationPropsUnlockArray.Keys) {
			names.Add ((string)name);
		}
		// Ordinal order puts capitals before lower case, so with only Mirror unlocked the text is
		// "MermaidBed=0;Mirror=1;Settee=0;linen_cabinet=0;linen_cabinet1=0;piano=0".
		names.Sort (System.StringComparer.Ordinal);
		string props = string.Empty;
		foreach (string name in names) {
			if (props.Length > 0) {
				props += ";";
			}
			props += name + "=" + ((bool)decorationPropsUnlockArray [name] ? "1" : "0");
		}
		PlayerPrefs.SetString ("decorationPropsUnlockArray", props);

		SetBool ("isMusic", isMusic);
		SetBool ("isSound", isSound);
		SetBool ("isRatesUS", isRatesUS);
		SetBool ("isIgnoreAds", isIgnoreAds);
		SetBool ("isCoinsPurchsed", isCoinsPurchsed);
		SetBool ("isRadarAppearingFirstTime", isRadarAppearingFirstTime);
		SetBool ("isTutorialFinished", isTutorialFinished);
		SetBool ("gemAwardedOnTwitterShare", gemAwardedOnTwitterShare);
		SetBool ("isFbFan", isFbFan);
		SetBool ("isTwitterAnnouncer", isTwitterAnnouncer);

		// Flushes the values to disk now rather than only when the application quits.
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// The arrays and the decoration table are replaced with new objects here, so a reference to
	/// one taken before Load keeps the old values.
	/// </summary>
	public static void Load () {
		totalCoins = PlayerPrefs.GetInt ("totalCoins", 0);
		totalGems = PlayerPrefs.GetInt ("totalGems", 0);
		totalScore = PlayerPrefs.GetInt ("totalScore", 0);
		coinsCollected = PlayerPrefs.GetInt ("coinsCollected", 0);
		gemsCollected = PlayerPrefs.GetInt ("gemsCollected", 0);
		currentEpisode = PlayerPrefs.GetInt ("currentEpisode", 1);
		playerID = PlayerPrefs.GetInt ("playerID", 0);
		currentStoreMenuScreen = PlayerPrefs.GetInt ("currentStoreMenuScreen", 0);
		// GetBools fills the array it is given and returns it, so a new default array is passed
		// each call.
		playerUnlockArray = GetBools ("playerUnlockArray", new bool[] { true, false, false, false });

		currentChallenge1 = PlayerPrefs.GetInt ("currentChallenge1", 0);
		currentChallenge2 = PlayerPrefs.GetInt ("currentChallenge2", 0);
		currentChallenge3 = PlayerPrefs.GetInt ("currentChallenge3", 0);
		currentChallenge4 = PlayerPrefs.GetInt ("currentChallenge4", 0);
		currentChallenge5 = PlayerPrefs.GetInt ("currentChallenge5", 0);
		currentChallenge6 = PlayerPrefs.GetInt ("currentChallenge6", 0);
		currentChallenge7 = PlayerPrefs.GetInt ("currentChallenge7", 0);
		currentChallenge8 = PlayerPrefs.GetInt ("currentChallenge8", 0);
		currentChallenge9 = PlayerPrefs.GetInt ("currentChallenge9", 0);
		currentChallenge10 = PlayerPrefs.GetInt ("currentChallenge10", 0);
		currentChallenge11 = PlayerPrefs.GetInt ("currentChallenge11", 0);
		randomizeLocationChallenge = GetBools ("randomizeLocationChallenge", new bool[11]);

		decorationPropsUnlockArray = DefaultDecorations ();
		// With no saved key every prop stays locked. A pair is used only when it splits into
		// exactly two parts on '=', so "piano=1" unlocks piano, while an empty or malformed piece
		// is skipped.
		if (PlayerPrefs.HasKey ("decorationPropsUnlockArray")) {
			foreach (string pair in PlayerPrefs.GetString ("decorationPropsUnlockArray").Split (';')) {
				string[] parts = pair.Split ('=');
				if (parts.Length == 2) {
					// Any value other than "1", such as "0" or "true", reads as locked.
					decorationPropsUnlockArray [parts [0]] = parts [1] == "1";
				}
			}
		}

		isMusic = GetBool ("isMusic", true);
		isSound = GetBool ("isSound", true);
		isRatesUS = GetBool ("isRatesUS", false);
		isIgnoreAds = GetBool ("isIgnoreAds", false);
		isCoinsPurchsed = GetBool ("isCoinsPurchsed", false);
		isRadarAppearingFirstTime = GetBool ("isRadarAppearingFirstTime", false);
		isTutorialFinished = GetBool ("isTutorialFinished", false);
		gemAwardedOnTwitterShare = GetBool ("gemAwardedOnTwitterShare", false);
		isFbFan = GetBool ("isFbFan", false);
		isTwitterAnnouncer = GetBool ("isTwitterAnnouncer", false);
	}

	static void SetBool (string key, bool value) {
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}

	static bool GetBool (string key, bool defaultValue) {
		// The default is passed as 1 or 0 so a missing key yields it; any stored number other than
		// 1, such as 2, reads as false.
		return PlayerPrefs.GetInt (key, defaultValue ? 1 : 0) == 1;
	}

	// Arrays are written as "1,0,0,0".
	static string JoinBools (bool[] values) {
		// For { true, false, false, false } this gives "1,0,0,0"; an empty array gives an empty
		// string.
		string text = string.Empty;
		for (int i = 0; i < values.Length; i++) {
			if (i > 0) {
				text += ",";
			}
			text += values [i] ? "1" : "0";
		}
		return text;
	}

	// Entries missing from the saved text keep their default, so the array keeps its size.
	static bool[] GetBools (string key, bool[] defaults) {
		// Saved "1,1" with four defaults gives { true, true, false, false }; a saved text longer
		// than the array is cut at its length, since the loop stops at either end. An empty saved
		// string splits into one part that is not "1", so the first entry reads false.
		if (PlayerPrefs.HasKey (key)) {
			string[] parts = PlayerPrefs.GetString (key).Split (',');
			for (int i = 0; i < parts.Length && i < defaults.Length; i++) {
				defaults [i] = parts [i] == "1";
			}
		}
		return defaults;
	}
}
