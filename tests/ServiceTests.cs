/*
 * Service tests for the save system, the achievement service and in-app purchases, driven through
 * their static APIs and the simulated Android player. Saved progress must survive re-running the
 * PlayerPrefs type initializer, and achievement progress is capped at its registered total and is
 * refreshed from the native side only by a metadata callback of "true".
 */
using System;
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	[Fact]
	public void SaveKeepsVisitsTalksAndCluesAndOutlivesTheRun()
	{
		SaveSystem.MarkPersonAsTalkedTo( "Gloria" );
		SaveSystem.MarkClueAsFound( "Teacup" );
		SaveSystem.MarkClueAsFound( "PaintingJakesRoom1" );
		SaveSystem.MarkRoomAsVisited( "ErrolsHome" );
		// A later run reads the saved file.
		typeof(PlayerPrefs).TypeInitializer.Invoke( null, null );
		Assert.True( SaveSystem.HasVisitedRoom( "ErrolsHome" ) );
		Assert.False( SaveSystem.HasVisitedRoom( "Kitchen" ) );
		Assert.True( SaveSystem.HasTalkedTo( "Gloria" ) );
		// Two clues were marked, but the count is 1 because the painting does not count as a clue.
		Assert.Equal( 1, SaveSystem.NumCluesFound() );
		Player.Load( "MainMenu" );
		Player.Tap( "NewGameButton" );
		// A visited room means there is a save, so New Game raises the warning.
		Assert.Contains( "Created DeleteSaveWarning", Printed() );

		SaveSystem.DeleteSavedData();
		Assert.False( SaveSystem.HasVisitedRoom( "ErrolsHome" ) );
		Assert.False( SaveSystem.HasFoundClue( "Teacup" ) );
	}

	[Fact]
	public void GameServiceSignsInUnlocksAndKeepsProgress()
	{
		Assert.True( GameCenter.IsSignedIn() );
		GameCenter.SignOut();
		Assert.False( GameCenter.IsSignedIn() );
		GameCenter.SignIn();
		Assert.True( GameCenter.IsSignedIn() );
		GameCenter.UnlockAchievement( "JailBird" );
		Assert.True( GameCenter.HasUnlockedAchievement( "JailBird" ) );

		GameCenter.RegisterIncrementalAchievement( "Detective", "placeholder.Detective", 10 );
		GameCenter.IncrementAchievement( "Detective", 12 );
		// Progress is capped at the registered total: 12 steps toward 10 leave 10, and reaching
		// the total unlocks the achievement.
		Assert.Equal( 10, GameCenter.GetAchievementProgress( "Detective" ) );
		Assert.True( GameCenter.HasUnlockedAchievement( "Detective" ) );
		GameCenter.RegisterIncrementalAchievement( "Sleuth", "placeholder.Sleuth", 10 );
		GameCenter.IncrementAchievement( "Sleuth", 3 );
		Assert.Equal( 3, GameCenter.GetAchievementProgress( "Sleuth" ) );
		Assert.False( GameCenter.HasUnlockedAchievement( "Sleuth" ) );
		// Progress made elsewhere reaches the cache only through a metadata callback of "true".
		UnityPlayer.currentActivity.incrementAchievement( "placeholder.Sleuth", 2 );
		UnityPlayer.UnitySendMessage( "GameCenter", "AchievementMetadataCallback", "false" );
		Assert.Equal( 3, GameCenter.GetAchievementProgress( "Sleuth" ) );
		UnityPlayer.UnitySendMessage( "GameCenter", "AchievementMetadataCallback", "true" );
		Assert.Equal( 5, GameCenter.GetAchievementProgress( "Sleuth" ) );
		// 5 plus 9 is 14, which is capped at 10 and unlocks the achievement.
		GameCenter.IncrementAchievement( "Sleuth", 9 );
		Assert.Equal( 10, GameCenter.GetAchievementProgress( "Sleuth" ) );
		Assert.True( GameCenter.HasUnlockedAchievement( "Sleuth" ) );

		GameCenter.RegisterLeaderboard( "Cases", "placeholder.Cases" );
		GameCenter.ShowAchievementsUI();
		GameCenter.ShowLeaderboardsUI();
		GameCenter.ShowLeaderboardUI( "Cases" );
		string printed = Printed();
		// Output uses the registered native id, not the short name.
		Assert.Contains( "placeholder.JailBird unlocked", printed );
		Assert.Contains( "overlay: leaderboards", printed );
		Assert.Contains( "leaderboard placeholder.Cases", printed );
	}

	[Fact]
	public void UnregisteredAndTwiceRegisteredNamesThrow()
	{
		// Reading Printed() here clears earlier output, so the empty check below covers only the
		// failed calls.
		Printed();
		Assert.Throws<KeyNotFoundException>( delegate { GameCenter.UnlockAchievement( "Unknown" ); } );
		Assert.False( GameCenter.HasUnlockedAchievement( "Unknown" ) );
		// The name accepted by UnlockAchievement is still rejected here, since it was never
		// registered as incremental.
		Assert.Throws<KeyNotFoundException>( delegate { GameCenter.IncrementAchievement( "JailBird", 1 ); } );
		Assert.Equal( string.Empty, Printed() );
		// Registering a name twice throws, even when the native id differs.
		Assert.Throws<ArgumentException>( delegate { GameCenter.RegisterAchievement( "JailBird", "placeholder.Other" ); } );
	}

	[Fact]
	public void PurchasesAnswerUnpaid()
	{
		Printed();
		PurchaseManager.Initialise();
		// Initialising does not load the purchase store.
		Assert.DoesNotContain( "AndroidPurchases.Load", Printed() );
		Assert.False( PurchaseManager.ProductIsAvailable( InAppPurchaseId.UnlockFullGame ) );
		AndroidPurchases.PurchasableItems.Add( PurchaseManager.GetSKUFromId( InAppPurchaseId.UnlockFullGame ) );
		Assert.True( PurchaseManager.ProductIsAvailable( InAppPurchaseId.UnlockFullGame ) );
		PurchaseManager.BuyProduct( InAppPurchaseId.UnlockFullGame );
		// A purchase that is not paid for leaves the product unbought.
		Assert.Contains( "did not go through", Printed() );
		Assert.False( PurchaseManager.HasBoughtProduct( InAppPurchaseId.UnlockFullGame ) );
		// An id with no SKU gives back an empty string instead of throwing.
		Assert.Equal( string.Empty, PurchaseManager.GetSKUFromId( (InAppPurchaseId)1 ) );
	}
}
