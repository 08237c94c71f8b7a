/*
 * Slides a menu sprite horizontally between two bounds, placing it each frame by a curve sampled
 * at the time since scene load.
 */
using UnityEngine;

public class MainMenuCharAnim : MonoBehaviour
{
	public float LeftBoundary;
	public float RightBoundary;
	public OTSprite AnimChar;
	public AnimationCurve Curve;

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 pos = AnimChar.position;
		pos.x = Mathf.Lerp( LeftBoundary, RightBoundary, Curve.Evaluate(Time.timeSinceLevelLoad));
		AnimChar.position = pos;
	}
}
