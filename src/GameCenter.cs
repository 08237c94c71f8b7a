/*
 * Exposes one static entry point to sign-in, achievements and leaderboards, and forwards each call
 * to a single shared service. Awake creates that service, so Awake must run before any static
 * call. Initialise must come before any call that reaches the platform plugin, and names must be
 * registered before they are used.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour {

	/// <summary>
	/// Each Awake replaces this with a new service, which drops the names registered on the earlier
	/// one.
	/// </summary>
	private static IGameService platform;

	void Awake()
	{
		Debug.Log("Initialising GoogleGameService");
		platform = new GoogleGameService();
	}

	public static void Initialise() {
		platform.Initialise();
	}

	public static bool IsSignedIn() {
		return platform.IsSignedIn();
	}
	public static void SignIn() {
		platform.SignIn();
	}
	public static void SignOut() {
		platform.SignOut();
	}
	public static void RegisterAchievement(string name, string id) {
		platform.RegisterAchievement(name, id);
	}
	public static void RegisterIncrementalAchievement(string name, string id, int steps) {
		platform.RegisterIncrementalAchievement(name, id, steps);
	}
	public static void ShowAchievementsUI() {
		platform.ShowAchievementsUI();
	}
	public static void UnlockAchievement(string name) {
		platform.UnlockAchievement(name);
	}
	public static void IncrementAchievement(string name, int numSteps) {
		platform.IncrementAchievement(name, numSteps);
	}
	public static int GetAchievementProgress(string name) {
		return platform.GetAchievementProgress(name);
	}
	public static bool HasUnlockedAchievement(string name) {
		return platform.HasUnlockedAchievement(name);
	}
	public static void RegisterLeaderboard(string name, string id)
	{
		platform.RegisterLeaderboard(name, id);
	}
	public static void ShowLeaderboardsUI() 
	{
		platform.ShowLeaderboardsUI();
	}
	public static void ShowLeaderboardUI(string name) 
	{
		platform.ShowLeaderboardUI( name );
	}

	/// <summary>
	/// Acts only when the service is a GoogleGameService; when value is "true", that service
	/// reloads its incremental progress cache.
	/// </summary>
	public void AchievementMetadataCallback(string value) {
		Debug.Log("AchievementMetadataCallback " + value);
		GoogleGameService serv = platform as GoogleGameService;
		if (serv != null) {
			serv.InvokeAchievementCallback( value );
		}
	}

}
