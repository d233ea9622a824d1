using UnityEngine;

/// <summary>
/// The run's shared state, read and written by the gameplay scripts. Nothing here is saved.
/// </summary>
public static class Variables {

	// Area of the offer the player stands in (0-9), and of the running challenge (10 is the
	// tutorial).
	public static int areaID;
	public static int currentChallengeArea;
	public static int selectedChallengeID;
	public static int selectedTutorialID;

	public static bool isChallengeOn;
	public static bool isChallenge1On;
	public static bool isChallenge2On;
	public static bool isChallenge3On;
	public static bool isChallenge4On;
	public static bool isChallenge5On;
	public static bool isChallenge6On;
	public static bool isChallenge7On;
	public static bool isChallenge8On;
	public static bool isChallenge9On;
	public static bool isChallenge10On;
	public static bool isChallenge11On;
	public static bool isTutorialOn;
	public static bool isPaused;

	// Starts true, so the first quest panel opens as an offer rather than a failure.
	public static bool questSuccessful = true;
	public static bool isThiefEscaped;
	public static bool challengeState;

	// The walking distance until CameraDistanceController takes over.
	public static float cameraDistance = 7f;

	// The bag in reach (cleared on drop), the bag being carried, and the bomb in reach.
	public static Transform pickedItem;
	public static Transform pickedItemCopy;
	public static GameObject defusedBomb;

	public static bool isBagArea;
	public static bool isBagDropArea;
	public static bool isBombArea;

	public static int bronzeCoinsCollected;
	public static int goldCoinsCollected;
	public static int platinumCoinsCollected;
	public static int gemsCollected;

	// The coins and gems of the pack last bought.
	public static int currentPackageCoins;
	public static int currentPackageGems;

	public static bool hintActive;
	public static bool isPlayerEnergyBarShowing;
	public static bool isPlayerJump;
	public static bool isJoystickMoved;

	public static int eventBooksDropped;
	public static bool eventInterruptDance;
}
