using UnityEngine;

public class SceneController_HouseMap : MonoBehaviour
{
	
	// Update is called once per frame
	void Update ()
	{
		// Back goes from the house to the city map.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel( "CityMap" );
		}
	}
}
