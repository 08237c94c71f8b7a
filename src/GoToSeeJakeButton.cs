/*
 * Points this map hotspot at QuestioningRoom until that room is visited, then at HoldingCell.
 */
using UnityEngine;

public class GoToSeeJakeButton : MapHotspotButton
{
	// Use this for initialization

	new void Start ()
	{
		base.Start();

		if (SaveSystem.HasVisitedRoom( "QuestioningRoom" )) {
			LevelName = "HoldingCell";
		} else {
			LevelName = "QuestioningRoom";
		}
	}
}
