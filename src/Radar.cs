/*
 * Draws a minimap in OnGUI: a background box near the screen's right edge, a player blip and
 * field-of-view marker at fixed offsets, and a blip for each object tagged QuestGivers within
 * radarMaxDistance, placed by its distance and bearing relative to the player's facing. Layout
 * values are computed once in Start from the screen size, and quest givers are collected once
 * there too, so objects tagged later do not appear. Pause moves the drawing origin off screen and
 * Resume restores it.
 */
using UnityEngine;

public class Radar : MonoBehaviour {
	
	private const string QuestGiverTagFilter = "QuestGivers";
	
	public Texture blipPlayer;
	public Texture blipFOV;
	public Texture blipQuestGivers;
	public Texture radarBG;
	
	GameObject[] questGiverObjects;
	public float radarXAdjustRatio;
	public float radarYAdjustRatio;
	
	float radarX;
	float radarY;
	float radarUpdatedX;
	float radarUpdatedY;
	int originalBGLength;
	int originalBGHeight;
	
	float radarBGSize;
	float radarBlipPos;
	float radarBlipSize;
	float radarUpdatedBlipSize;
	
	float playerBlipPos;
	float playerBlipSize;
	float playerUpdatedBlipSize;
	
	float playerFOVBlipPosX;
	float playerFOVBlipPosY;
	float playerFOVBlipSize;
	
	public Transform centerObject;
	public float radarZoom;
	public float radarMaxDistance;
	
	bool searchFlag;
	
	void Start()
	{
		// The player's transform replaces any centerObject assigned in the Inspector.
		centerObject = GameObject.FindWithTag ("Player").transform;
		
		radarBGSize = 3f;
		radarBlipSize = 40f;
		playerBlipSize = 9f;
		
		originalBGLength = 180;
		originalBGHeight = 183;
		
		playerBlipPos = 2.2f;
		radarBlipPos = 2.1f;
		playerFOVBlipPosX = 3f;
		playerFOVBlipPosY = 35f;
		playerFOVBlipSize = 20f;
		
		// E.g. on a 1280-pixel-wide screen with radarXAdjustRatio 4 the box starts at x 960; the
		// box is a third of the screen in each dimension.
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = Screen.height / radarYAdjustRatio;
		
		radarUpdatedX = Screen.width / radarBGSize;
		radarUpdatedY = Screen.height / radarBGSize;
		
		
		// On a 1280-pixel-wide screen quest giver blips are 32 pixels square and the player blip
		// is 1280 / 31, about 41.
		radarUpdatedBlipSize =Screen.width / radarBlipSize;
		
		playerUpdatedBlipSize = Screen.width / (radarBlipSize - playerBlipSize);
		
		SearchObjects(QuestGiverTagFilter);
	}
	
	
	void OnGUI()
	{
		
		GUI.DrawTexture(new Rect(radarX, radarY, Screen.width / radarBGSize, Screen.height /radarBGSize), radarBG, ScaleMode.ScaleToFit);
		DrawBlip (centerObject.gameObject, blipPlayer);
		DrawBlip (centerObject.gameObject, blipFOV);
		DrawBlipsForQuestGivers();
	}
	
	private void SearchObjects(string tagName)
	{
		questGiverObjects = GameObject.FindGameObjectsWithTag(tagName);
	}
	
	private void DrawBlipsForQuestGivers()
	{
		for(int i=0; i<questGiverObjects.Length; i++)
		{
			DrawBlip(questGiverObjects[i], blipQuestGivers);
		}
	}
	
	private void DrawBlip(GameObject go, Texture aTexture)
	{
		Vector3 centerPos = centerObject.position;
		Vector3 targetPos = go.transform.position;
		// For the player and FOV blips go is centerObject itself, so the distance is 0 and those
		// blips always sit at their fixed offsets.
		float distanceToTarget = Vector3.Distance(centerPos, targetPos);

		float deltaX = centerPos.x - targetPos.x;
		float deltaZ = centerPos.z - targetPos.z;

		//to get relative dir
		float angleInRad = (Mathf.Atan2(deltaX,deltaZ) * Mathf.Rad2Deg) - 270f - centerObject.eulerAngles.y;

		// Subtracting the player's yaw puts the blip in the player's frame: a player facing +z
		// with a target straight ahead gives atan2 180 and an angle of -90, so blipX is 0 and
		// blipZ is minus the distance, drawn above center.
		float blipX = distanceToTarget * Mathf.Cos(angleInRad*Mathf.Deg2Rad);
		float blipZ = distanceToTarget * Mathf.Sin(angleInRad*Mathf.Deg2Rad);

		// World distance is scaled by radarZoom and by the drawn box height relative to the
		// 183-pixel background art.
		blipX *= radarZoom * (radarUpdatedY/originalBGHeight);
		blipZ *= radarZoom * (radarUpdatedY/originalBGHeight);

		if(distanceToTarget <= radarMaxDistance)
		{
			// Textures are told apart by name: any texture whose name matches neither the FOV nor
			// the player texture is drawn as a quest giver blip.
			if(!aTexture.name.Equals(blipFOV.name) && !aTexture.name.Equals(blipPlayer.name)){
				//draw quest giver blip
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX/radarBlipPos) + blipX, 
				                         radarY + (radarUpdatedY/radarBlipPos) + blipZ, 
				                         radarUpdatedBlipSize, 
				                          radarUpdatedBlipSize), 
				                        aTexture);
			}
			
			if(aTexture.name.Equals(blipFOV.name)){
				//draw player FOV blip
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX/playerFOVBlipPosX) + blipX, 
				                         radarY + (radarUpdatedY/playerFOVBlipPosY) + blipZ, 
				                         Screen.width / (playerFOVBlipSize - (playerBlipSize*1.2f)), 
				                         Screen.width / (playerFOVBlipSize - (playerBlipSize*1.2f))), 
				                        aTexture);
			}
			
			if(aTexture.name.Equals(blipPlayer.name)){
				//draw player blip
				GUI.DrawTexture(new Rect(radarX + (radarUpdatedX/playerBlipPos) + blipX, 
				                         radarY + (radarUpdatedY/playerBlipPos) + blipZ, 
				                          playerUpdatedBlipSize, 
				                          playerUpdatedBlipSize), 
				                        aTexture);
			}
		}
	}
	
	/// <summary>
	/// Moves the origin far off screen; Resume recomputes it from the current screen size.
	/// </summary>
	public void Pause(){
		radarX = -1220f;
		radarY = -1220f;
	}

	public void Resume(){
		radarX = Screen.width - (Screen.width / radarXAdjustRatio);
		radarY = Screen.height / radarYAdjustRatio;
	}
}
