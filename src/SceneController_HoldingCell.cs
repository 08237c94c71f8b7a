using UnityEngine;
using System.Collections;

public class SceneController_HoldingCell : MonoBehaviour
{
	public OTObject Jake;
	
	// Mouse Down Handler
	private void JakeInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			OT.CreateObject("ConversationJake");
		}
	}

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DelayedStart());
	}

	protected IEnumerator DelayedStart()
	{
		// Jake becomes clickable only after 0.5 s from load.
		while (Time.timeSinceLevelLoad < 0.5f) {
			yield return null;
		}

		Jake.onInput += JakeInput;

		// Sent every time the cell is entered, not just the first time.
		GameCenter.UnlockAchievement("JailBird");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel( "PoliceOffice" );
		}
	}
}
