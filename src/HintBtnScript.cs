using UnityEngine;

/// <summary>
/// The hint button's panel, shown while a race clock runs (RaceManager).
/// </summary>
public class HintBtnScript : MonoBehaviour {

	public void ShowPanel () {
		CanvasGroup panel = GetComponent<CanvasGroup> ();
		panel.alpha = 1;
		panel.interactable = true;
		panel.blocksRaycasts = true;
	}

	public void HidePanel () {
		CanvasGroup panel = GetComponent<CanvasGroup> ();
		panel.alpha = 0;
		panel.interactable = false;
		panel.blocksRaycasts = false;
	}
}
