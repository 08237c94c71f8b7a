// Stand-in for the Orthello 2D sprite framework: sprites are not drawn. An OTObject hands the
// player's input to its delegates; OT makes, finds and destroys the objects of the running level.
using System;
using UnityEngine;

public class OTObject : MonoBehaviour
{
	public delegate void InputDelegate( OTObject owner );

	public InputDelegate onInput;
	public InputDelegate onMouseEnterOT;
	public InputDelegate onMouseExitOT;
}

public class OTSprite : OTObject
{
	public Color tintColor = Color.white;
	public float alpha = 1f;
	public Vector2 position;
}

public static class OT
{
	/// <summary>
	/// An instance of the player's prefab of that name: a sprite of that name with the prefab's
	/// tag and child sprites, or a bare sprite where the table has no such prefab.
	/// </summary>
	public static GameObject CreateObject( string objectPrototype )
	{
		GameObject obj = Player.NewSprite( objectPrototype ).gameObject;
		Prefab prefab;
		if (Player.Prefabs.TryGetValue( objectPrototype, out prefab )) {
			obj.tag = prefab.Tag;
			foreach (string child in prefab.Children) {
				obj.transform.children.Add( Player.NewSprite( child ).transform );
			}
		}
		Console.WriteLine( "Created " + objectPrototype );
		return obj;
	}

	public static void DestroyObject( GameObject obj )
	{
		UnityEngine.Object.Destroy( obj );
	}

	/// <summary>
	/// The live OTObject whose GameObject has that name, or null.
	/// </summary>
	public static OTObject ObjectByName( string name )
	{
		foreach (GameObject obj in Player.Objects) {
			OTObject found = obj.GetComponent<OTObject>();
			if (obj.name == name && found) {
				return found;
			}
		}
		return null;
	}

	public static bool Over( OTObject obj )
	{
		return obj && obj == Player.pointer;
	}
}
