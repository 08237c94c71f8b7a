/*
 * Play-mode scene tests: each test loads levels through Player, taps, hovers, waits or goes back,
 * then checks the current Level, sprite state, saved PlayerPrefs and SaveSystem flags, unlocked
 * achievements and the text that Printed() returns. Add and Obj put extra objects into a level
 * before it loads, so a component can be tested in a level that does not otherwise contain it.
 * Several tests depend on a half-second delay after loading before taps count, and on a reload to
 * pick up changes made through SaveSystem or purchases.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void WithoutSaveNewGameWipesAndLoadGameIsDimmed()
	{
		// A LastLevel key alone is not a save: with no room marked visited, the load button stays
		// dimmed to half alpha and tapping it leaves the menu open.
		PlayerPrefs.SetString( "LastLevel", "CityMap" );
		Assert.Equal( 0.5f, Sprite( "LoadGameButton" ).alpha );
		Player.Tap( "LoadGameButton" );
		Assert.Equal( "MainMenu", Level );
		// With nothing to lose, New Game skips the warning, opens the first room and drops the
		// LastLevel key.
		Player.Tap( "NewGameButton" );
		Assert.Equal( "ErrolsHome", Level );
		Assert.False( PlayerPrefs.HasKey( "LastLevel" ) );
	}

	[Fact]
	public void WithSaveNewGameWarnsAndLoadGameOpensTheLastLevel()
	{
		SaveSystem.MarkRoomAsVisited( "ErrolsHome" );
		PlayerPrefs.SetString( "LastLevel", "CityMap" );
		Player.Load( "MainMenu" );
		Player.Tap( "NewGameButton" );
		Player.Tap( "CancelButton" );
		Assert.Contains( "Destroyed DeleteSaveWarning", Printed() );
		// Cancel removes the warning dialog together with its OK button.
		Assert.Null( OT.ObjectByName( "OKButton" ) );
		Player.Hover( "LoadGameButton" );
		Assert.Equal( Color.yellow, Sprite( "LoadGameButton" ).tintColor );
		Player.Tap( "LoadGameButton" );
		Assert.Equal( "CityMap", Level );

		Player.Load( "MainMenu" );
		Player.Tap( "NewGameButton" );
		// Confirming the warning wipes the save, so LastLevel is gone and the next load falls back
		// to the first room.
		Player.Tap( "OKButton" );
		Assert.Equal( "ErrolsHome", Level );
		Assert.False( PlayerPrefs.HasKey( "LastLevel" ) );
		Player.Load( "MainMenu" );
		Player.Tap( "LoadGameButton" );
		Assert.Equal( "ErrolsHome", Level );
	}

	[Fact]
	public void CreditsAddressesExitAndBack()
	{
		Player.Tap( "MoreAppsButton" );
		Player.Tap( "FacebookButton" );
		Player.Tap( "TwitterButton" );
		string printed = Printed();
		Assert.Contains( "OpenURL https://play.google.com/", printed );
		Assert.Contains( "OpenURL http://www.facebook.com/", printed );
		Assert.Contains( "OpenURL http://www.twitter.com/", printed );
		// The yellow tint is set by hand so the check after going back shows that reloading the
		// menu resets it to white.
		Sprite( "CreditsButton" ).tintColor = Color.yellow;
		Player.Tap( "CreditsButton" );
		Assert.Equal( "CreditsScreen", Level );
		Player.Back();
		Assert.Equal( "MainMenu", Level );
		Assert.Equal( Color.white, Sprite( "CreditsButton" ).tintColor );
		Player.Tap( "ExitButton" );
		Assert.Contains( "Application.Quit", Printed() );
		// Back on the main menu quits the same way the Exit button does.
		Player.Back();
		Assert.Contains( "Application.Quit", Printed() );

		// With the ExitButton field cleared on the menu's entry at index 1, the button has no quit
		// action to run.
		Player.Levels["MainMenu"][1].Fields["ExitButton"] = null;
		Player.Load( "MainMenu" );
		Player.Tap( "ExitButton" );
		Assert.DoesNotContain( "Application.Quit", Printed() );
	}

	[Fact]
	public void CharacterAndLightFollowTheirCurves()
	{
		// Halfway through, the walker's curve gives 0.5, which maps from -100 to 100 as x = 0; the
		// light's falling curve also gives 0.5, so alpha is 0.5.
		Add( "MainMenu", Obj( "Walker", typeof(MainMenuCharAnim), "LeftBoundary", -100f, "RightBoundary", 100f, "Curve", "0:0,1:1" ),
			Obj( "Light", typeof(LightOverlayAnimation), "Curve", "0:1,1:0" ) );
		Player.Load( "MainMenu" );
		Player.Wait( 0.5f );
		Assert.Equal( 0f, Sprite( "AnimChar" ).position.x );
		Assert.Equal( 0.5f, Sprite( "Sprite" ).alpha );
	}
}

public class RoomTests : GameTest
{
	[Fact]
	public void ErrolsHomeFirstVisitHidesTheMapAndErrolAnswersLate()
	{
		// On a first visit the welcome message appears, the map button is hidden, Back does
		// nothing, and taps on the person are ignored for the first half second.
		Player.Load( "ErrolsHome" );
		Assert.Contains( "Created WelcomeMessage", Printed() );
		Assert.False( OT.ObjectByName( "CityMapButton" ).gameObject.activeSelf );
		Player.Back();
		Player.Tap( "Errol" );
		Assert.Equal( "ErrolsHome", Level );
		Assert.DoesNotContain( "Created Conversation", Printed() );
		Player.Wait( 0.5f );
		Player.Tap( "Errol" );
		Assert.Contains( "Created ConversationErrol_Tutorial", Printed() );
		// Tapping the map hotspot reveals the city map button.
		Player.Tap( "MapHotspot" );
		Player.Tap( "CityMapButton" );
		Assert.Equal( "CityMap", Level );

		SaveSystem.MarkPersonAsTalkedTo( "Errol" );
		Player.Load( "ErrolsHome" );
		Player.Wait( 0.5f );
		Player.Tap( "Errol" );
		string printed = Printed();
		Assert.DoesNotContain( "WelcomeMessage", printed );
		// The trailing newline rules out the tutorial conversation, whose name only extends this
		// one.
		Assert.Contains( "Created ConversationErrol" + System.Environment.NewLine, printed );
		// Once the person has been talked to, the map button is visible at load and Back leads to
		// the city map.
		Assert.True( OT.ObjectByName( "CityMapButton" ).gameObject.activeSelf );
		Player.Back();
		Assert.Equal( "CityMap", Level );
	}

	[Fact]
	public void CityMapHidesWaltersOfficeUntilVisitedAndBackStoresIt()
	{
		Player.Load( "CityMap" );
		// The whole objects go, not just their sprites.
		Assert.DoesNotContain( Player.Objects, delegate( GameObject obj ) { return obj.name.StartsWith( "WaltersOffice" ); } );
		Player.Back();
		Assert.Equal( "MainMenu", Level );
		// Leaving the city map records it as the level to resume.
		Assert.Equal( "CityMap", PlayerPrefs.GetString( "LastLevel" ) );

		SaveSystem.MarkRoomAsVisited( "WaltersOffice" );
		Player.Load( "CityMap" );
		Assert.NotNull( OT.ObjectByName( "WaltersOfficeButton" ) );
		Assert.NotNull( OT.ObjectByName( "WaltersOfficeHotspot" ) );
	}

	[Fact]
	public void PeopleAnswerHalfASecondAfterLoad()
	{
		Player.Load( "LivingRoom" );
		Assert.Contains( "Created WelcomeMessage", Printed() );
		string[,] people = { { "Kitchen", "Mary" }, { "Kitchen", "Matthew" }, { "LivingRoom", "Gloria" },
			{ "LivingRoom", "Yasmin" }, { "MichaelsRoom", "Thomas" }, { "HoldingCell", "Jake" } };
		// For each room and person, a tap right after loading creates nothing; after half a second
		// it creates that person's conversation.
		for (int i = 0; i < people.GetLength( 0 ); ++i) {
			Player.Load( people[i, 0] );
			Player.Tap( people[i, 1] );
			Assert.DoesNotContain( "Created", Printed() );
			Player.Wait( 0.5f );
			Player.Tap( people[i, 1] );
			Assert.Contains( "Created Conversation" + people[i, 1], Printed() );
		}
		// Talking to everyone in the table is enough to unlock this achievement by the end of the
		// loop.
		Assert.True( GameCenter.HasUnlockedAchievement( "JailBird" ) );
	}

	[Fact]
	public void BackOpensTheLevelThatTheRoomNames()
	{
		// Each pair is a room and the level that Back is expected to open from it.
		string[,] backs = { { "CreditsScreen", "MainMenu" }, { "HouseMap", "CityMap" }, { "JakesRoom", "HouseMap" }, { "Kitchen", "HouseMap" },
			{ "LivingRoom", "HouseMap" }, { "MichaelsRoom", "HouseMap" }, { "HoldingCell", "PoliceOffice" } };
		for (int i = 0; i < backs.GetLength( 0 ); ++i) {
			Player.Load( backs[i, 0] );
			Player.Back();
			Assert.Equal( backs[i, 1], Level );
		}
	}
}

public class ButtonTests : GameTest
{
	[Fact]
	public void LockedMapHotspotOpensTheBuyScreenUntilTheFullGameIsBought()
	{
		// IAPLock makes the hotspot show its lock sprite and open the buy screen instead of its
		// level.
		Add( "CityMap", Obj( "HouseButton", typeof(MapHotspotButton), "LevelName", "HouseMap", "IAPLock", true ) );
		Player.Load( "CityMap" );
		Assert.True( Sprite( "LockButton" ).gameObject.activeSelf );
		Player.Tap( "HouseButton" );
		Assert.Contains( "Created BuyScreen", Printed() );
		Assert.Equal( "CityMap", Level );

		// Recording the full-game SKU as purchased lifts the lock on the next load.
		AndroidPurchases.PurchasedItems.Add( PurchaseManager.GetSKUFromId( InAppPurchaseId.UnlockFullGame ) );
		Player.Load( "CityMap" );
		Assert.False( Sprite( "LockButton" ).gameObject.activeSelf );
		Player.Tap( "HouseButton" );
		Assert.Equal( "HouseMap", Level );
	}

	[Fact]
	public void GoToSeeJakeOpensTheHoldingCellOnceQuestioned()
	{
		Add( "CityMap", Obj( "JakeButton", typeof(GoToSeeJakeButton) ) );
		Player.Load( "CityMap" );
		// Before the questioning room has been visited, the button sends the player there rather
		// than to the cell.
		Player.Tap( "JakeButton" );
		Assert.Equal( "QuestioningRoom", Level );
		SaveSystem.MarkRoomAsVisited( "QuestioningRoom" );
		Player.Load( "CityMap" );
		Player.Tap( "JakeButton" );
		Assert.Equal( "HoldingCell", Level );
	}

	[Fact]
	public void ClueHotspotOpensItsPopupAndMarksItsClueOnlyWhereSet()
	{
		// The popup prefab carries the dialog tag, so a new popup replaces one that is already
		// open.
		Player.Prefabs["Popup"] = new Prefab { Tag = "DialogWindow" };
		Add( "MichaelsRoom", Obj( "Diary", typeof(HotspotButton), "PopupPrefabName", "Popup", "ClueId", "Diary of Michael" ),
			Obj( "Window", typeof(HotspotButton), "PopupPrefabName", "Popup" ),
			Obj( "Painting", typeof(HotspotButton), "ClueId", "PaintingMichaelsRoom1" ) );
		Player.Load( "MichaelsRoom" );
		// The half-second load delay also applies to hotspots: the early tap neither opens the
		// popup nor marks the clue.
		Player.Tap( "Diary" );
		Assert.DoesNotContain( "Created", Printed() );
		Assert.False( SaveSystem.HasFoundClue( "Diary of Michael" ) );
		Player.Wait( 0.5f );
		Player.Tap( "Diary" );
		Assert.Contains( "Created Popup", Printed() );
		Assert.True( GameCenter.HasUnlockedAchievement( "Clue_DiaryOfmichael" ) );
		Player.Tap( "Window" );
		string printed = Printed();
		Assert.Contains( "Destroyed Popup", printed );
		Assert.Contains( "Created Popup", printed );
		// A hotspot without a ClueId opens its popup but marks nothing.
		Assert.DoesNotContain( "MarkClueAsFound", printed );
		Player.Tap( "Painting" );
		// A hotspot without a popup name still marks its clue.
		Assert.DoesNotContain( "Created", Printed() );
		Assert.True( SaveSystem.HasFoundClue( "PaintingMichaelsRoom1" ) );
	}

	[Fact]
	public void CluesUnlockTheirAchievementsAndAllOfThemCluedUpAndOldMaster()
	{
		string[] clues = { "Bill of Dagger", "Bill of Medicine", "Burned shoes", "Diary of Michael", "Diary of Walter", "Phial of Medicine", "Teacup" };
		// These names are matched to the clues by position and must keep the exact spelling that
		// the achievements are registered under.
		string[] achievements = { "Clue_BillOfDagger", "Clue_BillOfMedicene", "Clue_BurnedShoes", "Clue_DiaryOfmichael", "Clue_DiaryOfWalter", "Clue_PhialOfMedicine", "Clue_Teacups" };
		for (int i = 0; i < clues.Length; ++i) {
			// The umbrella achievement stays locked until the seventh clue is found.
			Assert.False( GameCenter.HasUnlockedAchievement( "CluedUp" ) );
			SaveSystem.MarkClueAsFound( clues[i] );
			Assert.True( GameCenter.HasUnlockedAchievement( achievements[i] ) );
		}
		Assert.True( GameCenter.HasUnlockedAchievement( "CluedUp" ) );
		string[] paintings = { "PaintingJakesRoom1", "PaintingJakesRoom2", "PaintingJakesRoom3", "PaintingMichaelsRoom1", "PaintingMichaelsRoom2", "PaintingWaltersOffice1" };
		foreach (string painting in paintings) {
			// Paintings count toward their own achievement, which unlocks only with the sixth.
			Assert.False( GameCenter.HasUnlockedAchievement( "OldMaster" ) );
			SaveSystem.MarkClueAsFound( painting );
		}
		Assert.True( GameCenter.HasUnlockedAchievement( "OldMaster" ) );
	}

	[Fact]
	public void ErrolQuizButtonNeedsFiveClues()
	{
		Add( "ErrolsHome", Obj( "QuizButton", typeof(ErrolQuizButton) ) );
		string[] clues = { "Bill of Dagger", "Burned shoes", "Teacup", "Diary of Walter", "Phial of Medicine" };
		// Only the first four of the five clues are marked, so the quiz button must be absent
		// until the last one is added.
		for (int i = 0; i < 4; ++i) {
			SaveSystem.MarkClueAsFound( clues[i] );
		}
		Player.Load( "ErrolsHome" );
		Assert.Null( OT.ObjectByName( "QuizButton" ) );
		SaveSystem.MarkClueAsFound( clues[4] );
		Player.Load( "ErrolsHome" );
		Player.Tap( "QuizButton" );
		Assert.Contains( "Created ConversationErrol_Quiz", Printed() );
	}
}
