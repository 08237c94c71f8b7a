/*
 * Hides the Walter's office button and hotspot until that room is visited. On Escape it saves this
 * scene as LastLevel for Load Game, then opens the main menu.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class SceneController_CityMap : MonoBehaviour
{

	public OTObject WaltersOfficeButton;
	public OTObject WaltersOfficeHotspot;

	private BannerView bannerView;
	
	// Use this for initialization

	void Start ()
	{

		if (!SaveSystem.HasVisitedRoom( "WaltersOffice" )) {
			Destroy( WaltersOfficeButton.gameObject );
			Destroy( WaltersOfficeHotspot.gameObject );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			PlayerPrefs.SetString( "LastLevel", Application.loadedLevelName);
			Application.LoadLevel( "MainMenu" );
		}
	}
}
