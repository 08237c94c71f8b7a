using UnityEngine;

public class MapHotspotButton : MonoBehaviour
{
	public string LevelName = string.Empty;
	public bool IAPLock;
	public OTSprite LockButton;
	
	protected OTObject spriteObj;
	protected GameObject BuyScreenInstance;

	// Mouse Down Handler
	protected void mouseDown( OTObject obj )
	{
		if (Input.GetMouseButtonUp(0)) {
			Application.LoadLevel( LevelName );
		}
	}

	// Mouse Down Handler
	protected void mouseDownUnlock( OTObject obj )
	{
		Debug.Log("mouseDownUnlock " + obj.name);
		if (Input.GetMouseButtonUp(0)) {
			BuyScreenInstance = OT.CreateObject("BuyScreen");
			Debug.Log("BuyScreenInstance: " + BuyScreenInstance);
		}
	}

	protected	void EnableLock()
	{
		if (LockButton != null) {
			LockButton.gameObject.SetActive( true );
		}
		// The handler is assigned, not added, so the buy screen replaces travel instead of both
		// firing.
		spriteObj.onInput = mouseDownUnlock;
	}

	protected void DisableLock()
	{
		if (LockButton != null) {
			LockButton.gameObject.SetActive( false );
		}
		spriteObj.onInput = mouseDown;
	}

	// Use this for initialization
	protected void Start ()
	{
		spriteObj = OT.ObjectByName(name);

		// A hotspot with IAPLock shows its lock until the full game is bought; every other one
		// starts with the travel handler bound. Subclasses adjust LevelName after this call.
		if (IAPLock && !PurchaseManager.HasBoughtProduct( InAppPurchaseId.UnlockFullGame )) {
			EnableLock();
		} else {
			DisableLock();
		}
	}
}
