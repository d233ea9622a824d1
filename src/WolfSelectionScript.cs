/*
 * Runs a three-wolf selection screen. Start finds the wolves by name, and Init puts the saved
 * player's wolf at camViewPos and the other two at their slots. A click on another Player-tagged
 * wolf walks the current wolf away, saves the new choice and tweens the clicked wolf to the front.
 * iTween oncomplete callbacks and Invoke timers then chain the departing wolf through a jump to
 * its respawn point, a smoke puff and a walk back to its slot. wolfInFront and isLocomotive block
 * new clicks until both of those moves finish, and backToMainMenu stops every pending callback.
 */
using UnityEngine;
using System.Collections;

public class WolfSelectionScript : MonoBehaviour {

	private GameObject[] Wolves;

	public GameObject camViewPos;
	public GameObject camPos;
	public GameObject[] RespawnPositions;
	public GameObject[] WolfPositions;

	public bool initialized = false;

	private int currWolf;
	private int prevWolf;

	private GameObject wolfObject;
	private Hashtable iTweenArgs;

	private bool wolfInFront;
	private bool isLocomotive;

	private CanvasGroup unlockCG;
	private CanvasGroup lockCG;

	public bool backToMainMenu;

	private GameObject smokeEffect;

	/// <summary>
	/// Awake sets this only while it is empty, so the first instance to wake stays the shared one.
	/// </summary>
	public static WolfSelectionScript instance;

	void Awake()
	{
		if (instance == null)
			instance = this;

		Wolves = new GameObject[3];
	}

	void Start () 
	{
		backToMainMenu = false;

		smokeEffect = (GameObject) Resources.Load("Effects/WolfSelectionSmokeEffect");

		Wolves [0] = GameObject.Find ("Wolf_1");
		Wolves [1] = GameObject.Find ("Wolf_2");
		Wolves [2] = GameObject.Find ("Wolf_3");
		Init ();
	}

	public void Init()
	{
		Wolves [0].transform.position = WolfPositions [0].transform.position;
		Wolves [1].transform.position = WolfPositions [1].transform.position;
		Wolves [2].transform.position = WolfPositions [2].transform.position;

		// playerID indexes Wolves, so it must be 0, 1 or 2; that wolf then moves from its slot to
		// the front.
		Wolves [UserPrefs.playerID].transform.position = camViewPos.transform.position;

		currWolf = UserPrefs.playerID;
		prevWolf = 0;
		wolfInFront = true;
	}


	void Update()
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit)) 
			{
				GameObject objectHit = hit.collider.gameObject;
				if(objectHit.CompareTag("Player"))
				{
					// A click counts only after the new front wolf's tween has ended (InFront) and
					// the departing wolf is back in its slot (NotLocomotive); a click on the wolf
					// already in front is ignored.
					if(wolfInFront)
					{
						if(objectHit.name.Equals(Wolves[currWolf].name) || isLocomotive)
							return;

						wolfObject = objectHit;

						wolfInFront = false;
						// prevWolf has to be set before MoveOutOfFocus, because that method moves
						// Wolves[prevWolf].
						prevWolf = currWolf;

						MoveOutOfFocus();

						// These names must match the ones Start searches for; any other name
						// leaves currWolf equal to prevWolf.
						switch(wolfObject.name)
						{
						case "Wolf_1":
							currWolf = 0;
							break;
						case "Wolf_2":
							currWolf = 1;
							break;
						case "Wolf_3":
							currWolf = 2;
							break;
						}


						UserPrefs.playerID = currWolf;
						UserPrefs.Save();

						GameObject playerSelectionMenu = GameObject.FindWithTag("PlayerSelectionMenu");
						
						if(playerSelectionMenu != null)
						{
							playerSelectionMenu.GetComponent<PlayerStatsHandler>().setStats();
						}

						// The move to the front takes four seconds, and the InFront callback then
						// reopens selection.
						iTweenArgs = new Hashtable();
						iTweenArgs.Add("time", 4);
						iTweenArgs.Add("position", camViewPos.transform.position);
						iTweenArgs.Add("oncompletetarget", gameObject);
						iTweenArgs.Add("oncomplete", "InFront");

						iTween.MoveTo (wolfObject, iTweenArgs);

						Animator playerAnimatorComponent = wolfObject.GetComponent<Animator>();
						playerAnimatorComponent.SetBool("IsIdle", false);
						playerAnimatorComponent.SetBool("IsLocomotion", true);
						
						
						if(currWolf == 0)
						{
							playerAnimatorComponent.SetFloat("Speed", 1.0f);
						}
						
						// The idle animation comes back after 1.5 seconds, while the four-second
						// tween is still running.
						Invoke("stopPlayer", 1.5f);
					}
				}
			}
		}

	}

	void stopPlayer()
	{
		if (backToMainMenu == true)
			return;
		
		Animator playerAnimatorComponent = wolfObject.GetComponent<Animator>();
		playerAnimatorComponent.SetBool("IsIdle", true);
		playerAnimatorComponent.SetBool("IsLocomotion", false);
	}

	void stopPrevPlayer()
	{
		if (backToMainMenu == true)
			return;
		
		Animator playerAnimatorComponent = Wolves[prevWolf].GetComponent<Animator>();
		playerAnimatorComponent.SetBool("IsIdle", true);
		playerAnimatorComponent.SetBool("IsLocomotion", false);
	}

	void MoveOutOfFocus()
	{
		if (backToMainMenu == true)
			return;

		Animator playerAnimatorComponent = Wolves[prevWolf].GetComponent<Animator>();
		playerAnimatorComponent.SetBool("IsIdle", false);
		playerAnimatorComponent.SetBool("IsLocomotion", true);
		
		
		
		if(prevWolf == 0)
		{
			playerAnimatorComponent.SetFloat("Speed", 1.0f);
		}

		iTweenArgs = new Hashtable();

		Vector3 nextwolfPos = Wolves [prevWolf].transform.position;
		// The wolf keeps its x and y, and its z becomes five units below the camera marker's z, so
		// it walks only along z.
		nextwolfPos.z = camPos.transform.position.z - 5.0f;

		iTweenArgs.Add("time", 2);
		iTweenArgs.Add("position", nextwolfPos);
		iTweenArgs.Add("oncomplete", "MoveToOriginalPosition");
		iTweenArgs.Add("oncompletetarget", gameObject);

		iTween.MoveTo (Wolves[prevWolf], iTweenArgs);

		isLocomotive = true;

	}

	void MoveToOriginalPosition()
	{
		if (backToMainMenu == true)
			return;

		// The wolf jumps to its respawn point, then tweens to its slot over two seconds, and
		// isLocomotive clears only when that tween completes.
		Wolves [prevWolf].transform.position = RespawnPositions [prevWolf].transform.position;

		// The smoke delay is 0.25 s for wolf 0, 0.15 s for wolf 1 and 0.2 s for any other wolf.
		if (prevWolf == 0)
			Invoke ("showSmoke", 0.25f);
		else if (prevWolf == 1)
			Invoke ("showSmoke", 0.15f);
		else
			Invoke ("showSmoke", 0.2f);

		iTweenArgs = new Hashtable();
		iTweenArgs.Add("time", 2);
		iTweenArgs.Add("position", WolfPositions[prevWolf].transform.position);
		iTweenArgs.Add("oncompletetarget", gameObject);
		iTweenArgs.Add("oncomplete", "NotLocomotive");

		iTween.MoveTo (Wolves [prevWolf], iTweenArgs);

		Invoke ("stopPrevPlayer", 1.5f);

	}

	void showSmoke()
	{

		if (backToMainMenu == true)
			return;

		Instantiate (smokeEffect,Wolves [prevWolf].transform.position,smokeEffect.transform.rotation);
	}

	void NotLocomotive()
	{
		if (backToMainMenu == true)
			return;

		isLocomotive = false;
	}

	void InFront()
	{
		if (backToMainMenu == true)
			return;

		wolfInFront = true;
	}
}
