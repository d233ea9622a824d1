/*
 * Holds a civilian in its idle animation every physics step while isFree is false.
 */
using UnityEngine;

public class CivilianIdleController : NPCAlly
{	
	private bool isFree;
	
	void Awake ()
	{
		InitializeComponents ();
		SetParameters (0.01f, 0.05f);
		isFree = false;
	}
	
	void FixedUpdate ()
	{
		if (!isFree) {
			Navigate_Idle ();
		}
	}
}
