/*
 * Clicking closes the controls tutorial: it enables the night effect, resumes the game, shows the
 * quest callout and destroys the Tutorial object. setQuestPanel must be called first.
 */
using UnityEngine;

public class CancelTutorial : MonoBehaviour {

    GameObject questPanel;
    
    void OnClick ()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Controls:Okay");
        GameObject.FindWithTag("DayNightManager").GetComponent<DayNightController>().EnableNightEffect();
        GameObject obj = GameObject.FindWithTag("Tutorial");
        obj.GetComponent<PauseResume>().resumeGame();
        questPanel.GetComponent<QuestPanelCalloutController>().showCallout();
        Destroy(obj);
    }

    public void setQuestPanel(GameObject panel)
    {
        questPanel = panel;
    }
}
