/*
 * Base for non-player characters: InitializeComponents caches the object's transform, Rigidbody
 * and an NPCAnimation wrapper around its Animator, and must run before any movement or animation
 * call. GetPlayer caches the player's transform, and isActive starts false until SetActiveStatus
 * changes it.
 */
using UnityEngine;

// General NPC class for implementing Bird, Dog, Cat, etc.
public class NPC : MonoBehaviour
{	
	protected GameObject NPCObject;
	protected Transform NPCTransform;
	protected Rigidbody NPCRigidbody;
	protected NPCAnimation NPCAnim;
	
	protected GameObject playerObject;
	protected Transform playerTransform;
	
	protected bool isActive;

	public virtual void Navigate ()
	{
	}

	public void InitializeComponents ()
	{
		NPCObject = this.gameObject;
		NPCTransform = this.transform;
		NPCRigidbody = GetComponent<Rigidbody> ();
		NPCAnim = new NPCAnimation (GetComponent<Animator> ());
		isActive = false;
	}
	
	public void GetPlayer ()
	{
		playerObject = GameObject.FindWithTag ("Player");
		playerTransform = playerObject.transform;
	}
	
	public NPCAnimation GetNPCAnimation ()
	{
		return(NPCAnim);
	}

	public void SetActiveStatus(bool toggle){
		isActive = toggle;
	}
}
