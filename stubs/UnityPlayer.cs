// Stand-in for the Android side of the game: the Unity player's Java class and its activity, which
// carries the Google Play games services plug-in. The sign-in service is not rebuilt: it is kept in
// memory, always available, does what its callers ask, and its overlays print what they would
// list. The members keep their Java names, as GoogleGameService calls them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static GamesActivity currentActivity = new GamesActivity();

		public static void UnitySendMessage( string objectName, string methodName, string message )
		{
			Player.SendMessage( objectName, methodName, message );
		}
	}

	public class GamesActivity
	{
		private bool signedIn;
		private Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		private Dictionary<string, long> bestScores = new Dictionary<string, long>();

		public bool isServiceAvailable()
		{
			return true;
		}

		/// <summary>
		/// Once signed in, the plug-in loads the achievements and tells the GameCenter object.
		/// </summary>
		public void signIn( bool userInitiated )
		{
			signedIn = true;
			Console.WriteLine( "Play games: signed in" );
			UnityPlayer.UnitySendMessage( "GameCenter", "AchievementMetadataCallback", "true" );
		}

		public void signOut()
		{
			signedIn = false;
			Console.WriteLine( "Play games: signed out" );
		}

		public bool isConnected()
		{
			return signedIn;
		}

		public void unlockAchievement( string id )
		{
			Get( id ).unlocked = true;
			Console.WriteLine( "Play games: achievement " + id + " unlocked" );
		}

		public void incrementAchievement( string id, int steps )
		{
			Achievement achievement = Get( id );
			achievement.incremental = true;
			achievement.steps += steps;
			Console.WriteLine( "Play games: achievement " + id + " at " + achievement.steps + " steps" );
		}

		public AchievementBuffer getAchievementBuffer()
		{
			return new AchievementBuffer( new List<Achievement>( achievements.Values ) );
		}

		public void reportScore( string id, long score )
		{
			long best;
			if (!bestScores.TryGetValue( id, out best ) || score > best) {
				bestScores[id] = score;
			}
		}

		public void showAchievements()
		{
			Console.WriteLine( "Play games overlay: achievements" );
			foreach (Achievement achievement in achievements.Values) {
				Console.WriteLine( "  " + achievement.getAchievementId() + (achievement.unlocked ? " unlocked" : "") + (achievement.incremental ? " " + achievement.steps + " steps" : "") );
			}
		}

		public void showAllLeaderboards()
		{
			Console.WriteLine( "Play games overlay: leaderboards" );
			foreach (string id in bestScores.Keys) {
				showLeaderboard( id );
			}
		}

		public void showLeaderboard( string id )
		{
			long best;
			bestScores.TryGetValue( id, out best );
			Console.WriteLine( "  leaderboard " + id + ": best " + best );
		}

		private Achievement Get( string id )
		{
			if (!achievements.ContainsKey( id )) {
				achievements[id] = new Achievement( id );
			}
			return achievements[id];
		}
	}

	public class AchievementBuffer
	{
		private List<Achievement> achievements;

		public AchievementBuffer( List<Achievement> achievements )
		{
			this.achievements = achievements;
		}

		public int getCount()
		{
			return achievements.Count;
		}

		public Achievement get( int i )
		{
			return achievements[i];
		}
	}

	public class Achievement
	{
		private string id;
		public bool unlocked;
		public bool incremental;
		public int steps;

		public Achievement( string id )
		{
			this.id = id;
		}

		/// <summary>
		/// 1 for an incremental achievement, else 0.
		/// </summary>
		public int getType()
		{
			return incremental ? 1 : 0;
		}

		public string getAchievementId()
		{
			return id;
		}

		public int getCurrentSteps()
		{
			return steps;
		}
	}
}
