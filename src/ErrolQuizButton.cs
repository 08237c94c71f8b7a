using UnityEngine;

public class ErrolQuizButton : MonoBehaviour
{
		
	// Mouse Down Handler
	protected void mouseDown( OTObject obj )
	{
		// The quiz is offered only once at least five of the seven counted clues have been found.
		if (Input.GetMouseButtonUp(0)) {
			OT.CreateObject("ConversationErrol_Quiz");
		}
	}
		
	// Use this for initialization
	void Start ()
	{
		if (SaveSystem.NumCluesFound() < 5) {
			Destroy( gameObject );
			return;
		}

		GetComponent<OTSprite>().onInput += mouseDown;

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
