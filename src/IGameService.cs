using UnityEngine;
 
using System.Collections.Generic;
 
/// <summary>
/// Should be implemented by any platform game service (GameCenter, Google Play).
/// Applications interface this interface rather than the platform interface when implementing
/// cross platform achievements.
/// </summary>
public abstract class IGameService {
 
	/// <summary>
	/// These maps turn game-side names into service ids. Registering a name twice throws, because
	/// Dictionary.Add rejects duplicate keys.
	/// </summary>
	protected Dictionary<string, string> AchievementMap = new Dictionary<string, string>();
	protected Dictionary<string, int> TotalSteps = new Dictionary<string, int>();
	protected Dictionary<string, string> LeaderboardMap = new Dictionary<string, string>();

	
	public void RegisterAchievement(string name, string id)
	{
		AchievementMap.Add( name, id );
	}

	public void RegisterIncrementalAchievement(string name, string id, int totalSteps)
	{
		AchievementMap.Add( name, id );
		TotalSteps.Add(name, totalSteps);
	}
	
	public void UnlockAchievement(string name)
	{
		// An unregistered name throws before anything is stored. The local Unlocked_ flag is
		// written only after the service call returns.
		UnlockAchievementImpl(AchievementMap[name]);
		PlayerPrefs.SetInt("Unlocked_" + name, 1);
	}
	
	public void IncrementAchievement(string name, int numSteps)
	{
		// The name must have been registered as incremental, or the TotalSteps lookup throws. The
		// local Progress_ count that HasUnlockedAchievement reads follows the sent steps.
		IncrementAchievementImpl(AchievementMap[name], numSteps, TotalSteps[name]);	
		ProgressHelper(name, numSteps, TotalSteps[name]);
	}
	
	// Returns percentage complete
	protected float ProgressHelper(string key, int numSteps, int total)
	{
		// Adds to the stored count, clamped to 0..total, and returns a percentage. For example, 3
		// stored plus 2 with a total of 10 gives 5, which returns 50. total must be above zero.
		int steps = PlayerPrefs.GetInt("Progress_"+key, 0);
		steps = Mathf.Clamp(steps+numSteps, 0, total);
		PlayerPrefs.SetInt("Progress_"+key, steps);
		
		return (100f/total) * steps;
	}

	public int GetAchievementProgress(string name)
	{
		// The implementation receives the service id, not the game-side name.
		return GetAchievementProgressImpl(AchievementMap[name]);
	}

	protected int GetProgress(string key)
	{
		return PlayerPrefs.GetInt("Progress_"+key, 0);
	}
	
	public bool HasUnlockedAchievement(string name)
	{
		// An incremental achievement counts as unlocked only when its local Progress_ count equals
		// its total. Others check for the Unlocked_ key.
		if (TotalSteps.ContainsKey(name))
		{
			return GetProgress(name) == TotalSteps[name];
		}
		else {
			return PlayerPrefs.HasKey("Unlocked_" + name);
		}
	}

	public void RegisterLeaderboard(string name, string id)
	{
		LeaderboardMap.Add( name, id );
	}

	public void ReportScore(string name, long score)
	{
		ReportScoreImpl(LeaderboardMap[name], score);
	}
	
	public void ShowLeaderboardUI(string name)
	{
		ShowLeaderboardUIImpl( LeaderboardMap[name] );
	}
	 
	/// <summary>
	/// Initialise IGameService
	/// Call once before you use any other method
	/// </summary>  
	public abstract void Initialise();

	/// <summary>
	/// Sign into the game service.
	/// </summary>
	public abstract void SignIn();

	/// <summary>
	/// Signs out of the game service.
	/// </summary>
	public abstract void SignOut();

	
	/// <summary>
	/// Determines whether the user is signed into the game service.
	/// </summary>
	/// <returns> <c>true</c>User is signed in; otherwise, <c>false</c>.</returns>
	public abstract bool IsSignedIn();
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	protected abstract void UnlockAchievementImpl(string id);
	
	/// <summary>
	/// Increments the achievement.
	/// </summary>
	protected abstract void IncrementAchievementImpl(string id, int numSteps, int total);

	
	/// <summary>
	/// Gets the achievement progress.
	/// </summary>
	/// <returns>The achievement progress.</returns>
	/// <param name="id">Achievement identifier.</param>
	protected abstract int GetAchievementProgressImpl(string id);
	
	/// <summary>
	/// Shows the achievements display UI in the platform's overlaid dashboard.
	/// </summary>
	public abstract void ShowAchievementsUI();
	
	/// <summary>
	/// Report the score.
	/// </summary>
	/// <param name="id">Leaderboard identifier.</param>
	/// <param name="score">Score.</param>
    public abstract void ReportScoreImpl(string id, long score);	
	
	/// <summary>
	/// Shows the leaderboards display UI.
	/// </summary>
	public abstract void ShowLeaderboardsUI();
	
	/// <summary>
	/// Shows the leaderboard (board specified by identifier) display UI in the platform's overlaid dashboard.
	/// </summary>
	/// <param name="id">Leaderboard identifier.</param>
	public abstract void ShowLeaderboardUIImpl(string id);
	
}
