using UnityEngine;

public class LightOverlayAnimation : MonoBehaviour
{
	public AnimationCurve Curve;
	public OTSprite Sprite;
	
	// Update is called once per frame
	void Update ()
	{
		// Alpha follows the curve, evaluated at seconds since the scene loaded.
		Sprite.alpha = Curve.Evaluate( Time.timeSinceLevelLoad );	
	}
}
