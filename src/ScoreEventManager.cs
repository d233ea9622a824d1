/*
 * Shows short HUD event messages. Each event method makes the event panel visible through its
 * CanvasGroup alpha, writes rich text into the label tagged lbl_EventDescription, and schedules
 * hideEventPanel to run after eventPanelTime seconds. Start hides the panel and resets the event
 * flags kept in Variables.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreEventManager : SingletonForScripts<ScoreEventManager>
{
    /// <summary>
    /// Seconds each event message stays visible before hideEventPanel runs.
    /// </summary>
    private const float eventPanelTime = 4;
    public CanvasGroup eventCanvasGroup;
    public Text eventText;
    // Use this for initialization
    void Start()
    {
        hideEventPanel();
        Variables.eventBooksDropped = 0;
        Variables.eventInterruptDance = false;
    }

    public void showEventPanel()
    {
        // A newer event keeps the panel for its own time.
        CancelInvoke("hideEventPanel");
        // Found again on every call by the path Hud, TopCenter, bg_Event, which replaces any
        // Inspector value; the call throws if that path is missing.
        eventCanvasGroup = GameObject.FindWithTag("Hud").transform.FindChild("TopCenter").FindChild("bg_Event").GetComponent<CanvasGroup>();
        eventCanvasGroup.alpha = 1;
    }
    public void HideScore()
    {
        // Hides after 2 seconds, and a later showEventPanel call cancels this pending hide.
        Invoke("hideEventPanel", 2);
    }
    public void hideEventPanel()
    {
        eventCanvasGroup = GameObject.FindWithTag("Hud").transform.FindChild("TopCenter").FindChild("bg_Event").GetComponent<CanvasGroup>();
        eventCanvasGroup.alpha = 0;
    }

    /// <summary>
    /// Shows at most once until Start clears the flag again.
    /// </summary>
    public void interruptDanceEvent()
    {
        if (!Variables.eventInterruptDance)
        {
            Variables.eventInterruptDance = true;
            showEventPanel();

            GameObject.FindWithTag("lbl_EventDescription").GetComponent<Text>().text =
                "<size=60><color=#ffa500ff>NEW DANCER IN THE ROOM</color></size>";
            Invoke("hideEventPanel", eventPanelTime);
        }
    }
    public void ratRunEvent()
    {
        showEventPanel();

        GameObject.FindWithTag("lbl_EventDescription").GetComponent<Text>().text = "<size=40><color=red>CATCH THE </color></size><size=70><color=yellow>RAT</color></size>";
        Invoke("hideEventPanel", eventPanelTime);
    }
    public void dogRaceReadyEvent()
    {
        showEventPanel();

        GameObject.FindWithTag("lbl_EventDescription").GetComponent<Text>().text = "<size=60><color=blue>READY!!!</color></size>";
        Invoke("hideEventPanel", eventPanelTime);
    }
    public void dogRaceGoEvent()
    {
        showEventPanel();

        GameObject.FindWithTag("lbl_EventDescription").GetComponent<Text>().text = "<size=80><color=red>GO!!!!</color></size>";
        Invoke("hideEventPanel", eventPanelTime);
    }
    public void dogRaceWinEvent()
    {
        showEventPanel();

        GameObject.FindWithTag("lbl_EventDescription").GetComponent<Text>().text = "<size=50><color=blue>YOU WON THE </color></size><size=70><color=red>RACE!!!</color></size>";
        Invoke("hideEventPanel", eventPanelTime);
    }
}
