using UnityEngine;  
using System.Collections.Generic;
  
/// <summary>
/// IGameService into Google Play's Games Services
/// </summary>
public class GoogleGameService : IGameService {
	
	/// <summary>
	/// This is the Unity player activity. Every call below needs Initialise to have set it first.
	/// </summary>
	private AndroidJavaObject pluginObject;
	private Dictionary<string, int> progressMap = new Dictionary<string, int>();
	
	public override void Initialise()
	{      
		AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		
        // then get the activity object
		pluginObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Automatic sign-in at start is tried only when the service reports itself available.
		if (pluginObject.Call<bool>("isServiceAvailable"))
		{
			pluginObject.Call("signIn", false);
		}
	}
	
	// IGameService Interface Methods
	
	public override void SignIn()
	{
		pluginObject.Call("signIn", true);
	}
	
	public override void SignOut()
	{
		pluginObject.Call("signOut");
	}
	
	public override bool IsSignedIn()
	{
		return pluginObject.Call<bool>("isConnected");
	}

	protected override void UnlockAchievementImpl(string id)
	{
		pluginObject.Call("unlockAchievement", id);	
	}
	
	protected override void IncrementAchievementImpl(string id, int numSteps, int total)
	{
		pluginObject.Call("incrementAchievement", id, numSteps);
		// The cache follows the sent steps, clamped to 0..total. For example, 8 of 10 plus 5
		// stores 10.
		if (progressMap.ContainsKey(id))
		{
			progressMap[id] = Mathf.Clamp(progressMap[id]+numSteps, 0, total);
		}
		else 
		{
			progressMap.Add(id, Mathf.Clamp(numSteps, 0, total));
		}
	}
	
	/// <summary>
	/// Retrieves the achievement progress from the local cache
	/// </summary>
	/// <returns>Current steps</returns>
	/// <param name='name'>Identifier.</param>
	protected override int GetAchievementProgressImpl(string name)
	{
		// Unknown ids return 0, as do all ids before the metadata has arrived.
		if (progressMap.ContainsKey( name ))
		{
			return progressMap[name];
		}
		else 
		{
			return 0;
		}
	}

	public override void ShowAchievementsUI()
	{
		pluginObject.Call("showAchievements");	
	}
	

    public override void ReportScoreImpl(string id, long score)
	{
		pluginObject.Call("reportScore", id, score);
	}
	
	public override void ShowLeaderboardsUI()
	{
		pluginObject.Call("showAllLeaderboards");	
	}
	
	public override void ShowLeaderboardUIImpl(string id)
	{
		pluginObject.Call("showLeaderboard", id);	
	}
	
	/// <summary>
	/// Invoked by GameCenter class when achievement metadata has been received
	/// </summary>
	/// <param name='value'>If true achievement metadata was successfully returned.</param>
	public void InvokeAchievementCallback(string value) {
		Debug.Log("InvokeAchievementCallback " + value );
		// Any value other than "true" leaves the cache as it is.
		if (value == "true")
		{
			// The cache is rebuilt from the service buffer. Only type 1 entries are kept, so any
			// other id reads back as 0.
			progressMap.Clear();
			AndroidJavaObject buffer = pluginObject.Call<AndroidJavaObject>("getAchievementBuffer");

			if (buffer != null) {
				int size = buffer.Call<int>("getCount");
				for (int i=0; i<size; ++i) {
					AndroidJavaObject achievement = buffer.Call<AndroidJavaObject>("get", i);
					if (achievement.Call<int>("getType") == 1) {
						// incremental
						progressMap.Add(achievement.Call<string>("getAchievementId"), achievement.Call<int>("getCurrentSteps"));
					}
					achievement.Dispose();
				}
				buffer.Dispose();
			}
		}
	}
}
