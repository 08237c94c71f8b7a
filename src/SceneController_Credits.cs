using UnityEngine;

public class SceneController_Credits : MonoBehaviour
{
	
	// Update is called once per frame
	void Update ()
	{
		// Back leaves the credits for the main menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel( "MainMenu" );
		}
	}
}
