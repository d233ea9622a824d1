// Stand-in for the billing plugin's consume call: nothing is held by a store here, so it only says
// what was consumed.
using UnityEngine;

public static class GoogleIAB {

	public static void consumeProduct(string product) {
		Debug.Log("billing: consumed " + product);
	}
}
