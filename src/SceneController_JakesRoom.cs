/*
 * Escape in Jake's room returns the player to the house map.
 */
using UnityEngine;

public class SceneController_JakesRoom : MonoBehaviour
{

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel( "HouseMap" );
		}
	}
}
