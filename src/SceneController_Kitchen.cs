using UnityEngine;
using System.Collections;

public class SceneController_Kitchen : MonoBehaviour
{
	public OTObject Mary;
	public OTObject Matthew;

	// Mouse Down Handler
	private void MaryInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			OT.CreateObject("ConversationMary");
		}
	}
	
	// Mouse Down Handler
	private void MatthewInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			OT.CreateObject("ConversationMatthew");
		}
	}

	// Use this for initialization
	void Start ()
	{
		StartCoroutine(DelayedStart());
	}

	/// <summary>
	/// Both characters become clickable only 0.5 s after load.
	/// </summary>
	protected IEnumerator DelayedStart()
	{
		while (Time.timeSinceLevelLoad < 0.5f) {
			yield return null;
		}

		Mary.onInput += MaryInput;
		Matthew.onInput += MatthewInput;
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
