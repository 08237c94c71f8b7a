/// <summary>
/// Names the one in-app purchase: unlocking the full game.
/// </summary>
public enum InAppPurchaseId
{
	UnlockFullGame
}
