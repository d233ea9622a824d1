/*
 * Shows a four-step countdown before a location challenge and hides the joystick while it runs.
 * Each of the first four children is shown and animated for 1.5 seconds, then hidden while the
 * next one appears. After the fourth child, the joystick is re-enabled, the game resumes through
 * the Manager's PauseResume, the challenge starts for Variables.areaID and the counter destroys
 * itself.
 */
using UnityEngine;

public class ChallengeStartCounterScript : MonoBehaviour {

    Animator counterAnimator;
    GameObject[] items = new GameObject[4];
    CanvasGroup counterCG;
    int turn = 0;

    GameObject joyStick;

    // Use this for initialization
    void Start()
    {
        // Needs at least four children in countdown order.
        items[0] = this.gameObject.transform.GetChild(0).gameObject;
        items[1] = this.gameObject.transform.GetChild(1).gameObject;
        items[2] = this.gameObject.transform.GetChild(2).gameObject;
        items[3] = this.gameObject.transform.GetChild(3).gameObject;

        counterAnimator = items[0].GetComponent<Animator>();
        counterAnimator.SetBool("animate", true);
        // NextNo schedules itself, so the children appear at 0, 1.5, 3 and 4.5 seconds, and the
        // challenge starts at 6 seconds.
        Invoke("NextNo", 1.5f);

        joyStick = GameObject.FindWithTag("Joystick");
        // The reference is kept because FindWithTag cannot find the joystick once it is inactive.
        joyStick.SetActive(false);
    }

    void NextNo()
    {
        counterAnimator.SetBool("animate", false);
        counterCG = items[turn].GetComponent<CanvasGroup>();
        counterCG.alpha = 0f;
        turn++;
        if(turn < 4)
        {
            counterCG = items[turn].GetComponent<CanvasGroup>();
            counterCG.alpha = 1f;
            counterAnimator = items[turn].GetComponent<Animator>();
            counterAnimator.SetBool("animate", true);
            Invoke("NextNo", 1.5f);
        }else
        {
            StartChallenge();
        }
    }

    void StartChallenge()
    {
        joyStick.SetActive(true);
        GameObject man = GameObject.FindWithTag("Manager");
        man.GetComponent<PauseResume>().resumeGame();
        SingletonForScripts<ChallengeManager>.Instance.StartLocationChallenge(Variables.areaID);
        Destroy(this.gameObject);
    }
}
