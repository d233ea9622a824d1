/// <summary>
/// Plain game data. The challenge tables are [area 0-9][challenge], with the challenge counts of
/// ChallengeManager.LoadChallenge (3, 2, 5, 2, 2, 2, 2, 2, 2, 2). Each challenge is finished by one
/// script only: attacking the Criminal (ChallengeExecutionManager), carrying the Bag to its Target
/// (BagController) or defusing the Bomb (BombController); its description and arrow target say which.
/// </summary>
public static class Constants {

	// Dog 0 is free. Prices stay within the largest coin pack, so a pack can always be offered.
	public static readonly int[] PLAYER_PRICES = { 0, 1000, 2500, 5000 };

	// Sprite names held by the Referrer's ReferenceScript.
	public static readonly string[] PLAYER_NAME = { "DogName1", "DogName2", "DogName3", "DogName4" };

	public static readonly string[] PLAYER_DESCRIPTION = {
		"A steady rookie, eager to learn the beat.",
		"Quick on the scent, never lets a suspect out of sight.",
		"A seasoned tracker with a fearless bite.",
		"The force's fastest dog, first to every call."
	};

	// Fractions of a full stats bar.
	public static readonly float[] speed = { 0.55f, 0.7f, 0.85f, 1f };

	// Seconds per challenge: a chase 86, a bomb 87, a bag 88: with the countdown and the
	// camera cut a challenge runs out about 100 s after it is accepted.
	public static readonly int[][] CHALLENGE_TIMER = {
		new int[] { 86, 86, 88 },
		new int[] { 87, 86 },
		new int[] { 86, 87, 86, 86, 88 },
		new int[] { 86, 86 },
		new int[] { 88, 86 },
		new int[] { 86, 87 },
		new int[] { 86, 87 },
		new int[] { 86, 88 },
		new int[] { 87, 88 },
		new int[] { 86, 88 }
	};

	public static readonly int[][] CHALLENGE_SCORES = {
		new int[] { 100, 100, 150 },
		new int[] { 150, 100 },
		new int[] { 100, 150, 100, 100, 150 },
		new int[] { 100, 100 },
		new int[] { 150, 100 },
		new int[] { 100, 150 },
		new int[] { 100, 150 },
		new int[] { 100, 150 },
		new int[] { 150, 150 },
		new int[] { 100, 150 }
	};

	public static readonly int[][] CHALLENGE_COINS = {
		new int[] { 100, 100, 150 },
		new int[] { 150, 100 },
		new int[] { 100, 150, 100, 100, 150 },
		new int[] { 100, 100 },
		new int[] { 150, 100 },
		new int[] { 100, 150 },
		new int[] { 100, 150 },
		new int[] { 100, 150 },
		new int[] { 150, 150 },
		new int[] { 100, 150 }
	};

	public static readonly int[][] CHALLENGE_GEMS = {
		new int[] { 1, 1, 2 },
		new int[] { 2, 1 },
		new int[] { 1, 2, 1, 1, 2 },
		new int[] { 1, 1 },
		new int[] { 2, 1 },
		new int[] { 1, 2 },
		new int[] { 1, 2 },
		new int[] { 1, 2 },
		new int[] { 2, 2 },
		new int[] { 1, 2 }
	};

	public static readonly string[][] CHALLENGE_DESCRIPTION = {
		new string[] {
			"A thief is robbing the studio. Catch him and attack the criminal!",
			"A criminal is hiding behind the sets. Find him and attack the criminal!",
			"The thief dropped a stolen bag. Carry the bag to the drop spot!"
		},
		new string[] {
			"A bomb is ticking in the mall. Find the bomb and defuse it!",
			"A shoplifter is running through the mall. Catch and attack the criminal!"
		},
		new string[] {
			"A cheat is robbing the casino. Catch and attack the criminal!",
			"A bomb is hidden in the casino. Find the bomb and defuse it!",
			"A pickpocket works the casino floor. Catch and attack the criminal!",
			"A robber is running for the exit. Catch and attack the criminal!",
			"The stolen chips are in a bag. Carry the bag to the drop spot!"
		},
		new string[] {
			"A prisoner has broken out. Catch and attack the criminal!",
			"Another prisoner is on the run. Catch and attack the criminal!"
		},
		new string[] {
			"A stolen bag was left in the park. Carry the bag to the drop spot!",
			"A car thief is hiding in the park. Catch and attack the criminal!"
		},
		new string[] {
			"A thief broke into the factory. Catch and attack the criminal!",
			"A bomb is set in the factory. Find the bomb and defuse it!"
		},
		new string[] {
			"A smuggler is loose at the airport. Catch and attack the criminal!",
			"A bomb was left at the airport. Find the bomb and defuse it!"
		},
		new string[] {
			"A robber is running down the pier. Catch and attack the criminal!",
			"A stolen bag lies on the pier. Carry the bag to the drop spot!"
		},
		new string[] {
			"A bomb is ticking downtown. Find the bomb and defuse it!",
			"A stolen bag was dumped downtown. Carry the bag to the drop spot!"
		},
		new string[] {
			"A thief is hiding at the monorail. Catch and attack the criminal!",
			"A stolen bag was left at the monorail. Carry the bag to the drop spot!"
		}
	};

	// Names of the quest prefab's child the arrow points at.
	public static readonly string[][] ARROW_TARGETS = {
		new string[] { "Criminal", "Criminal", "Bag" },
		new string[] { "Bomb", "Criminal" },
		new string[] { "Criminal", "Bomb", "Criminal", "Criminal", "Bag" },
		new string[] { "Criminal", "Criminal" },
		new string[] { "Bag", "Criminal" },
		new string[] { "Criminal", "Bomb" },
		new string[] { "Criminal", "Bomb" },
		new string[] { "Criminal", "Bag" },
		new string[] { "Bomb", "Bag" },
		new string[] { "Criminal", "Bag" }
	};

	// Step 0 is finished by the thief camera, steps 1-5 by reaching each training marker.
	public static readonly string[] TUTORIAL_DESCRIPTION = {
		"Watch the thief on the camera. You will catch him once your training is done.",
		"Use the joystick to run to the glowing training marker.",
		"Well done! Run to the next glowing training marker.",
		"Keep going! Run to the next glowing training marker.",
		"Nearly there! Run to the next glowing training marker.",
		"Last one! Run to the final glowing training marker."
	};

	// Extra gems that GameManager.AddGems grants while Variables.challengeState is set.
	public static readonly int CHALLENGE_GEMS_REWARD = 1;

	// Reset at launch by GameManager.
	public static int AdsCounter;
}
