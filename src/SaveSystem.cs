/*
 * Stores game progress in PlayerPrefs as integer flags keyed by an id plus a suffix (_Visited,
 * _TalkedTo or _Found), where 1 means set and a missing key reads as 0. Marking a clue found also
 * unlocks the matching achievement through GameCenter and checks the two collection achievements.
 * GameCenter must therefore be set up with those names registered before any clue is marked.
 * DeleteSavedData wipes every PlayerPrefs key, including LastLevel and the achievement keys kept
 * by the game service.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SaveSystem
{
	static Dictionary<string, int> nq;

	static public bool HasVisitedRoom( string RoomId )
	{
		Debug.Log("HasVisitedRoom " + RoomId);
		return PlayerPrefs.GetInt(RoomId + "_Visited", 0) == 1;
	}

	static public void MarkRoomAsVisited( string RoomId )
	{
		Debug.Log("MarkRoomAsVisited " + RoomId);
		PlayerPrefs.SetInt(RoomId + "_Visited", 1);
		PlayerPrefs.Save();
	}

	static public bool HasTalkedTo( string PersonId )
	{
		Debug.Log("HasTalkedTo " + PersonId);
		return PlayerPrefs.GetInt(PersonId + "_TalkedTo", 0) == 1;
	}
	
	static public void MarkPersonAsTalkedTo( string PersonId )
	{
		Debug.Log("MarkPersonAsTalkedTo " + PersonId);
		PlayerPrefs.SetInt(PersonId + "_TalkedTo", 1);
	}

	static public bool HasFoundClue( string ClueId )
	{
		return PlayerPrefs.GetInt(ClueId + "_Found", 0) == 1;
	}

	/// <summary>
	/// Counts only the seven story clues; paintings also use _Found keys but are not counted. For
	/// example, with the teacup and both diaries found it returns 3.
	/// </summary>
	static public int NumCluesFound()
	{
		int count = 0;
		if (HasFoundClue("Bill of Dagger")) { ++count; }
		if (HasFoundClue("Bill of Medicine")) { ++count; }
		if (HasFoundClue("Burned shoes")) { ++count; }
		if (HasFoundClue("Diary of Michael")) { ++count; }
		if (HasFoundClue("Diary of Walter")) { ++count; }
		if (HasFoundClue("Phial of Medicine")) { ++count; }
		if (HasFoundClue("Teacup")) { ++count; }
		Debug.Log("NumCluesFound: " + count);
		return count;
	}

	static bool HasFoundAllClues()
	{
		return NumCluesFound() == 7;
	}

	/// <summary>
	/// Returns false at the first of the six paintings not found.
	/// </summary>
	static bool HasFoundAllPaintings()
	{
		if (!HasFoundClue("PaintingJakesRoom1")) { return false; }
		if (!HasFoundClue("PaintingJakesRoom2")) { return false; }
		if (!HasFoundClue("PaintingJakesRoom3")) { return false; }
		if (!HasFoundClue("PaintingMichaelsRoom1")) { return false; }
		if (!HasFoundClue("PaintingMichaelsRoom2")) { return false; }
		if (!HasFoundClue("PaintingWaltersOffice1")) { return false; }
		return true;
	}
	
	static public void MarkClueAsFound( string ClueId )
	{
		Debug.Log("MarkClueAsFound " + ClueId);
		PlayerPrefs.SetInt(ClueId + "_Found", 1);
		// Ids outside these seven, such as paintings, unlock no single achievement but still reach
		// the checks below.
		switch (ClueId) {
			case "Bill of Dagger": GameCenter.UnlockAchievement("Clue_BillOfDagger"); break;
			case "Bill of Medicine": GameCenter.UnlockAchievement("Clue_BillOfMedicene"); break;
			case "Burned shoes": GameCenter.UnlockAchievement("Clue_BurnedShoes"); break;
			case "Diary of Michael": GameCenter.UnlockAchievement("Clue_DiaryOfmichael"); break;
			case "Diary of Walter": GameCenter.UnlockAchievement("Clue_DiaryOfWalter"); break;
			case "Phial of Medicine": GameCenter.UnlockAchievement("Clue_PhialOfMedicine"); break;
			case "Teacup": GameCenter.UnlockAchievement("Clue_Teacups"); break;
		}

		if (HasFoundAllClues()) {
			GameCenter.UnlockAchievement("CluedUp");
		}
		if (HasFoundAllPaintings()) {
			GameCenter.UnlockAchievement("OldMaster");
		}
	}

	static public void DeleteSavedData()
	{
		Debug.Log("DeleteSavedData");
		PlayerPrefs.DeleteAll();
	}
}
