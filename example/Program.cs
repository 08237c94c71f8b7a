// The start: does the Unity player's part on the stand-in engine of stubs/. It reads lines from
// standard input (# starts a comment), declares the levels and prefabs, loads levels, runs frames
// and passes on what the user types. README.md lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Runs until input ends or a command quits; running out of input quits here too, which saves
	/// PlayerPrefs.
	/// </summary>
	public static void Main()
	{
		string line;
		while (!Player.HasQuit && (line = Console.ReadLine()) != null) {
			if (line.IndexOf( '#' ) >= 0) {
				line = line.Substring( 0, line.IndexOf( '#' ) );
			}
			// A null separator splits on any whitespace and RemoveEmptyEntries drops the gaps, so
			// a blank or comment-only line is skipped.
			string[] words = line.Split( (char[])null, StringSplitOptions.RemoveEmptyEntries );
			if (words.Length > 0) {
				Run( words, line.Trim() );
			}
		}
		if (!Player.HasQuit) {
			Application.Quit();
		}
	}

	/// <summary>
	/// A command missing its argument, such as a bare load, falls through to the unknown-command
	/// message.
	/// </summary>
	static void Run( string[] words, string line )
	{
		string name = words.Length > 1 ? words[1] : null;
		float seconds;
		if (words[0] == "object" && words.Length > 3) {
			Declare( words );
		} else if (words[0] == "prefab" && name != null) {
			Prefab prefab = new Prefab();
			// For "prefab Popup tag=Warn OK Cancel", the tag is Warn and the children are OK and
			// Cancel.
			for (int i = 2; i < words.Length; ++i) {
				if (words[i].StartsWith( "tag=" )) {
					prefab.Tag = words[i].Substring( 4 );
				} else {
					prefab.Children.Add( words[i] );
				}
			}
			Player.Prefabs[name] = prefab;
		} else if (words[0] == "load" && name != null) {
			Player.Load( name );
		} else if (words[0] == "tap" && name != null) {
			Player.Tap( name );
		} else if (words[0] == "hover" && name != null) {
			Player.Hover( name );
		} else if (words[0] == "back") {
			Player.Back();
		} else if (words[0] == "wait" && float.TryParse( name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds )) {
			Player.Wait( seconds );
		} else if (words[0] == "show") {
			foreach (GameObject obj in Player.Objects) {
				OTSprite sprite = obj.GetComponent<OTSprite>();
				Console.WriteLine( obj.name + (obj.activeSelf ? " active" : " inactive") + " tag=" + obj.tag
					+ (sprite ? " tint=" + sprite.tintColor + " alpha=" + sprite.alpha.ToString( CultureInfo.InvariantCulture ) + " position=" + sprite.position : "") );
			}
		} else if (words[0] == "quit") {
			Application.Quit();
		} else {
			Console.WriteLine( "Unknown command: " + line );
		}
	}

	/// <summary>
	/// object Level Name Component Field=Value ...: a value runs on over the words that have no =.
	/// </summary>
	static void Declare( string[] words )
	{
		Type type = typeof(GameCenter).Assembly.GetType( words[3] ) ?? typeof(OTSprite).Assembly.GetType( words[3] );
		if (type == null || !type.IsSubclassOf( typeof(MonoBehaviour) )) {
			Console.WriteLine( "Unknown component: " + words[3] );
			return;
		}
		List<SceneObject> level;
		if (!Player.Levels.TryGetValue( words[1], out level )) {
			level = Player.Levels[words[1]] = new List<SceneObject>();
		}
		// Declaring a name again in the same level adds components and fields to the one object.
		SceneObject obj = level.Find( delegate( SceneObject declared ) { return declared.Name == words[2]; } );
		if (obj == null) {
			obj = new SceneObject( words[2] );
			level.Add( obj );
		}
		obj.Components.Add( type );
		string field = null;
		// For "object L Sign Label Text=Hello world Size=2", Text becomes "Hello world" and Size
		// "2"; words before the first Field= are dropped.
		for (int i = 4; i < words.Length; ++i) {
			if (words[i].IndexOf( '=' ) > 0) {
				field = words[i].Substring( 0, words[i].IndexOf( '=' ) );
				obj.Fields[field] = words[i].Substring( words[i].IndexOf( '=' ) + 1 );
			} else if (field != null) {
				obj.Fields[field] += " " + words[i];
			}
		}
	}
}
