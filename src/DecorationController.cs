/*
 * Lets the player collect decoration props that then stay in the home. Start looks up the object's
 * name in UserPrefs.decorationPropsUnlockArray. If the prop is already unlocked, Start moves it to
 * positionInHome, disables this component, hides its Sparkle child and hides the matching
 * silhouette. A Player entering the trigger of a locked prop does the same, and also shows a
 * popup, plays a sound, records the unlock and saves. DecorationPropsSerializer pairs a props
 * hashtable with its creation time.
 */
using System;
using System.Collections;
using UnityEngine;

public class DecorationController : MonoBehaviour {

    public Transform positionInHome;

    void Start()
    {
       // A name missing from the hashtable gives null, and unboxing that to bool throws, so every
       // prop needs an entry.
       if((bool)UserPrefs.decorationPropsUnlockArray[transform.name] == true)
        {
            this.transform.position = positionInHome.position;
            this.transform.rotation = positionInHome.rotation;
            
            this.GetComponent<DecorationController>().enabled = false;
            this.transform.FindChild("Sparkle").gameObject.SetActive(false);
            setProps();
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        // Unity still sends trigger messages to disabled scripts, so the enabled check is what
        // stops an already collected prop from being collected again.
        if (other.gameObject.tag.Equals("Player") && this.GetComponent<DecorationController>().enabled)
        {
            
            Instantiate(Resources.Load("uGUIMenus/DecorateHomePopup"));
            SingeltonBase<SoundManager>.Instance.playCollectibleSound(4);
            this.transform.position = positionInHome.position;
            this.transform.rotation = positionInHome.rotation;
            UserPrefs.decorationPropsUnlockArray[transform.name] = true;
            if (transform.name.Equals("MermaidBed"))
            {
                Invoke("setSleepFunctionalty", 3f);
            }
            UserPrefs.Save();
            this.GetComponent<DecorationController>().enabled = false;
            this.transform.FindChild("Sparkle").gameObject.SetActive(false);  
            setProps();

        }
    }

   /// <summary>
   /// Matches exact names only; any other name leaves all silhouettes visible.
   /// </summary>
   void setProps()
    {
        if (transform.name.Equals("Mirror"))
        {        
            GameObject.Find("MirrorSilhoutte").SetActive(false);
        }
        else if (transform.name.Equals("piano"))
        {
            GameObject.Find("PianoSilhoutte").SetActive(false);
        }
        else if (transform.name.Equals("linen_cabinet"))
        {
            GameObject.Find("LinenCabinetSilhoutte").SetActive(false);
        }
        else if (transform.name.Equals("linen_cabinet1"))
        {
            GameObject.Find("LinenCabinetSilhoutte1").SetActive(false);
        }
        else if (transform.name.Equals("Settee"))
        {
            GameObject.Find("SetteeSilhoutte").SetActive(false);
        }
        else if (transform.name.Equals("MermaidBed"))
        {
            GameObject.Find("MermaidBedSilhoutte").SetActive(false);
        }
    }

    void setSleepFunctionalty() 
    {
    }
}

public class DecorationPropsSerializer
{
    public Hashtable propsData { get; set; }
    public DateTime appPauseTime { get; set; }

    public DecorationPropsSerializer() { }

    public DecorationPropsSerializer(Hashtable props)
    {
        propsData = props;

        // Set to the local time at construction; the parameterless constructor leaves it at
        // DateTime's default.
        appPauseTime = DateTime.Now;

    }
}
