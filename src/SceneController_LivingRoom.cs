/*
 * Runs the living room scene. A first visit shows a welcome message and marks the room visited.
 * Gloria and Yasmin open their conversations when tapped, and Escape returns to the house map.
 */
using UnityEngine;
using System.Collections;

public class SceneController_LivingRoom : MonoBehaviour
{
	public OTObject Gloria;
	public OTObject Yasmin;

	// Mouse Down Handler
	private void GloriaInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			OT.CreateObject("ConversationGloria");
		}
	}

	// Mouse Down Handler
	private void YasminInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			OT.CreateObject("ConversationYasmin");
		}
	}

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DelayedStart());

		if (!SaveSystem.HasVisitedRoom( "LivingRoom" )) {
			OT.CreateObject("WelcomeMessage");
			SaveSystem.MarkRoomAsVisited( "LivingRoom" );
		}
	}

	protected IEnumerator DelayedStart()
	{
		// Both handlers are attached only after half a second has passed since load, so taps
		// before that are ignored.
		while (Time.timeSinceLevelLoad < 0.5f) {
			yield return null;
		}

		Gloria.onInput += GloriaInput;
		Yasmin.onInput += YasminInput;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel( "HouseMap" );
		}
	}
}
