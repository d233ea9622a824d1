// Stand-in for the games sign-in service: sign-in always refuses, so no player is ever signed in
// and nothing is submitted.
using UnityEngine;

public class GCManager : MonoBehaviour {

	public void GoogleSignIn() {
		Debug.Log("games: sign-in refused");
	}

	public void ShowLeaderBoard() {
		Debug.Log("games: no player is signed in");
	}

	public void ShowAchievements() {
		Debug.Log("games: no player is signed in");
	}

	public void ValidateScore(long score, long coins) {
		Debug.Log("games: no player is signed in, nothing submitted");
	}

	public void ValidateAchievement() {
		Debug.Log("games: no player is signed in, nothing submitted");
	}
}
