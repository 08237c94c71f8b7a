/*
 * Runs Errol's home scene. The first visit shows a welcome message and hides the city map button
 * until the map hotspot is touched; later visits allow Escape to the city map at once. Errol takes
 * input only half a second after load, and he opens the tutorial conversation until he has been
 * talked to. Escape leads to the city map only once MapCheck is set.
 */
using UnityEngine;
using System.Collections;

public class SceneController_ErrolsHome : MonoBehaviour
{
	public OTObject Errol;
	public OTObject CityMapButton;
	public OTObject MapHotspot;

	protected bool MapCheck;

	// Mouse Down Handler
	private void ErrolInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			Debug.Log("MouseButtonUp");
			if (!SaveSystem.HasTalkedTo("Errol")) {
				OT.CreateObject("ConversationErrol_Tutorial");
			} else {
				OT.CreateObject("ConversationErrol");
			}
		}
	}
	
	protected	void ShowMapButton( OTObject obj )
	{
		CityMapButton.gameObject.SetActive( true );
		MapCheck = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DelayedStart());

		if (!SaveSystem.HasVisitedRoom( "ErrolsHome" )) {
			OT.CreateObject("WelcomeMessage");
			CityMapButton.gameObject.SetActive( false );
			MapHotspot.onInput += ShowMapButton;
			SaveSystem.MarkRoomAsVisited( "ErrolsHome" );
		} else {
			MapCheck = true;
		}

	}

	protected IEnumerator DelayedStart()
	{
		while (Time.timeSinceLevelLoad < 0.5f) {
			yield return null;
		}

		Errol.onInput += ErrolInput;
	}

	
	// Update is called once per frame
	void Update ()
	{
		if (MapCheck)
		{		
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel( "CityMap" );
			}
		}
	}
}
