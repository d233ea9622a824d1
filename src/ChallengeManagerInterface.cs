/*
 * Singleton script offering a registerForChallenge entry point that takes a GameObject.
 */
using UnityEngine;

public class ChallengeManagerInterface : SingletonForScripts<ChallengeManagerInterface> {

	public void registerForChallenge(GameObject obj){
	}
}
