// Stand-in for the billing service: no store is reachable, so every purchase is answered unpaid and
// there is nothing to restore.
using UnityEngine;

public class StoreManager : MonoBehaviour {

	public void PurchasePackage(string package) {
		Debug.Log("billing: purchase " + package + " refused (no store here)");
		SingeltonBase<GameManager>.Instance.PurchaseProductResult(package, false, "", "");
	}

	public void RestoreCompletedTransactions() {
		Debug.Log("billing: nothing to restore");
	}
}
