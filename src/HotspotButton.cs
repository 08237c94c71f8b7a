using UnityEngine;

public class HotspotButton : MonoBehaviour
{
	public string PopupPrefabName = string.Empty;
	public string ClueId = string.Empty;
	public string AchievementId;
	
	protected OTObject spriteObj;
	protected OTObject closeButton;
	protected GameObject spawnedObj;
	protected OTObject spawnedSprite;
	
	// Mouse Down Handler
	protected void mouseDown( OTObject obj )
	{
		// Input is ignored for the first 0.5 s after load. The room controllers use the same delay
		// before binding their characters.
		if (Time.timeSinceLevelLoad < 0.5f) {
			return;
		}

		if (Input.GetMouseButtonUp(0)) {
			Debug.Log("clicked on " + obj.name);
			if (PopupPrefabName != string.Empty) {
			
				// just protection against double-clicking. kill the current one
				GameObject oldObj = GameObject.FindWithTag( "DialogWindow");
				if (oldObj != null)
				{
					OT.DestroyObject(oldObj);
				}
				
				spawnedObj = OT.CreateObject(PopupPrefabName);

			}

			// The clue is marked found even when no popup prefab is set.
			if (ClueId != string.Empty) {
				SaveSystem.MarkClueAsFound( ClueId );
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		// The OT object is found by this GameObject's name, so the two names must match.
		spriteObj = OT.ObjectByName(name);
		spriteObj.onInput += mouseDown;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
