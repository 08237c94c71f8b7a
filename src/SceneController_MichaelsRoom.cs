using UnityEngine;
using System.Collections;

public class SceneController_MichaelsRoom : MonoBehaviour
{
	public OTObject Thomas;
	
	// Mouse Down Handler
	private void ThomasInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			OT.CreateObject("ConversationThomas");
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DelayedStart());
	}

	protected IEnumerator DelayedStart()
	{
		// Thomas only responds 0.5 s after load.
		while (Time.timeSinceLevelLoad < 0.5f) {
			yield return null;
		}

		Thomas.onInput += ThomasInput;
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
