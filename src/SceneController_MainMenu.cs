/*
 * Drives the main menu: it registers the achievement names, initialises the game service and
 * purchases, and binds each button sprite to a handler. With a saved game (ErrolsHome visited),
 * New Game first shows a delete warning and Load Game resumes the LastLevel scene. Otherwise New
 * Game starts at once and Load Game is dimmed and unbound. Handlers set the highlight tint, and
 * Update resets it every frame when the pointer is off the button.
 */
using UnityEngine;

public class SceneController_MainMenu : MonoBehaviour
{
	public OTSprite NewGameButton;
	public OTSprite LoadGameButton;
	public OTSprite MoreAppsButton;
	public OTSprite CreditsButton;
	public OTSprite FacebookButton;
	public OTSprite TwitterButton;
	public OTSprite ExitButton;
	public OTSprite UnlockButton;
	public OTSprite GameCenterButton;
	
	public OTObject NewGameHotspot;
	public OTObject LoadGameHotspot;
	public OTObject MoreAppsHotspot;
	public OTObject CreditsHotspot;
	public OTObject UnlockHotspot;
	
	protected GameObject WarningInstance;

	public Color DefaultColor = Color.white;
	public Color HighlightColour = Color.yellow;

	/// <summary>
	/// Shared hover tint for any sprite; objects that are not sprites fail the cast and are
	/// ignored.
	/// </summary>
	protected void MouseEnterHandler( OTObject obj )
	{
		OTSprite sprite = obj as OTSprite;
		if (sprite)
		{
			sprite.tintColor = HighlightColour;
		}
	}
	
	protected	void MouseExitHandler( OTObject obj )
	{
		OTSprite sprite = obj as OTSprite;
		if (sprite)
		{
			sprite.tintColor = DefaultColor;
		}
	}
	
	/// <summary>
	/// Wipes all saved data, then starts at Errol's home; the warning dialog's OK button also uses
	/// this handler.
	/// </summary>
	protected void NewGameInput( OTObject obj )
	{
		NewGameButton.tintColor = HighlightColour;
		if (Input.GetMouseButtonUp (0)) {
			NewGameButton.tintColor = DefaultColor;
			SaveSystem.DeleteSavedData();
			Application.LoadLevel( "ErrolsHome" );
		}
	}
	
	/// <summary>
	/// Destroys the warning only and keeps the saved data.
	/// </summary>
	protected void CancelInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp (0)) {
			OT.DestroyObject( WarningInstance );
		}
	}
	
	/// <summary>
	/// Replaces the warning's OK and Cancel handlers outright, so New Game deletes data only after
	/// the player confirms.
	/// </summary>
	protected void NewGameInput_Warning( OTObject obj )
	{
		NewGameButton.tintColor = HighlightColour;
		if (Input.GetMouseButtonUp (0)) {
			NewGameButton.tintColor = DefaultColor;
			WarningInstance = OT.CreateObject("DeleteSaveWarning");
			WarningInstance.transform.FindChild("OKButton").GetComponent<OTObject>().onInput = NewGameInput;
			WarningInstance.transform.FindChild("CancelButton").GetComponent<OTObject>().onInput = CancelInput;
		}
	}
	
	protected void LoadGameInput( OTObject obj )
	{
		LoadGameButton.tintColor = HighlightColour;
		if (Input.GetMouseButtonUp (0)) {
			LoadGameButton.tintColor = DefaultColor;
			// The city map's Escape handler writes LastLevel; without it the game resumes at
			// ErrolsHome.
			Application.LoadLevel( PlayerPrefs.GetString( "LastLevel", "ErrolsHome") );
		}
	}
	
	protected void MoreAppsInput( OTObject obj )
	{
		MoreAppsButton.tintColor = HighlightColour;
		if (Input.GetMouseButtonUp (0)) {
			MoreAppsButton.tintColor = DefaultColor;
			Application.OpenURL( "https://play.google.com/store/apps/developer?id=Example+Studio" );
		}
	}
	
	protected void CreditsInput( OTObject obj )
	{
		CreditsButton.tintColor = HighlightColour;
		if (Input.GetMouseButtonUp (0)) {
			CreditsButton.tintColor = DefaultColor;
			Application.LoadLevel( "CreditsScreen" );
		}
	}
	
	protected void ExitInput( OTObject obj )
	{
		ExitButton.tintColor = HighlightColour;
		if (Input.GetMouseButtonUp (0)) {
			ExitButton.tintColor = DefaultColor;
			Application.Quit();
		}
	}
	
	protected void GameCenterInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
		}
	}
	
	protected void FacebookInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp (0)) {
			Application.OpenURL( "http://www.facebook.com/ExampleStudio" );
		}
	}
	
	protected void TwitterInput( OTObject obj )
	{
		if (Input.GetMouseButtonUp (0)) {
			Application.OpenURL( "http://www.twitter.com/examplestudio" );
		}
	}

	// The Play console's achievement ids are not in the scripts: each name is registered with a
	// placeholder id.
	protected static readonly string[] Achievements = { "Clue_BillOfDagger", "Clue_BillOfMedicene",
		"Clue_BurnedShoes", "Clue_DiaryOfmichael", "Clue_DiaryOfWalter", "Clue_PhialOfMedicine",
		"Clue_Teacups", "CluedUp", "OldMaster", "JailBird" };

	void Start ()
	{
		// GameCenter's Awake has made a new service for this run of the menu.
		foreach (string achievement in Achievements) {
			// Registering a name twice on one service throws, because registration uses
			// Dictionary.Add.
			GameCenter.RegisterAchievement( achievement, "placeholder." + achievement );
		}
		// Initialise runs after registering. PurchaseManager's own flag keeps it from reloading on
		// later menu visits.
		GameCenter.Initialise();
		PurchaseManager.Initialise();

		if (SaveSystem.HasVisitedRoom ("ErrolsHome")) {
			NewGameButton.onInput = NewGameInput_Warning;
			LoadGameButton.onInput = LoadGameInput;
			LoadGameButton.onMouseEnterOT = MouseEnterHandler;
			LoadGameButton.onMouseExitOT = MouseExitHandler;
		} else {
			NewGameButton.onInput = NewGameInput;
			// Half alpha marks Load Game as unavailable; it gets no input handler in this branch.
			LoadGameButton.alpha = 0.5f;
		}
		MoreAppsButton.onInput = MoreAppsInput;
		CreditsButton.onInput = CreditsInput;
		FacebookButton.onInput = FacebookInput;
		TwitterButton.onInput = TwitterInput;

		// The exit button is optional in the scene, so it is bound only when assigned.
		if (ExitButton != null) {
			ExitButton.onInput = ExitInput;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Handlers tint only while input arrives over a button, so this restores the default
		// colour once the pointer leaves.
		if (!OT.Over(NewGameButton))
		{
			NewGameButton.tintColor = DefaultColor;
		}
		if (!OT.Over(LoadGameButton))
		{
			LoadGameButton.tintColor = DefaultColor;
		}
		if (!OT.Over(MoreAppsButton))
		{
			MoreAppsButton.tintColor = DefaultColor;
		}
		if (!OT.Over(CreditsButton))
		{
			CreditsButton.tintColor = DefaultColor;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
