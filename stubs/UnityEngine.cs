// Stand-in for the Unity engine's scripting API (UnityEngine): the engine is not rebuilt. It holds
// only the members that the game's scripts call, doing their work in memory; Player.cs does what
// the Unity player does with the levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// False for null and for a destroyed object, as in Unity.
		/// </summary>
		public static implicit operator bool( Object obj )
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Destroys a GameObject with its components and children, or one component, at the end of
		/// the frame.
		/// </summary>
		public static void Destroy( Object obj )
		{
			Player.Destroy( obj );
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// A direct child by name, or null.
		/// </summary>
		public Transform FindChild( string name )
		{
			foreach (Transform child in children) {
				if (child.name == name) {
					return child;
				}
			}
			return null;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Runs the routine up to its first yield now; yield return null resumes it next frame.
		/// </summary>
		public void StartCoroutine( IEnumerator routine )
		{
			Player.StartCoroutine( this, routine );
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject( string name )
		{
			this.name = name;
			transform = (Transform)AddComponent( typeof(Transform) );
			Player.Objects.Add( this );
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive( bool value )
		{
			active = value;
		}

		public Component AddComponent( Type type )
		{
			Component component = (Component)Activator.CreateInstance( type );
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components) {
				if (component is T) {
					return component as T;
				}
			}
			return null;
		}

		/// <summary>
		/// The first active object with the tag, or null.
		/// </summary>
		public static GameObject FindWithTag( string tag )
		{
			foreach (GameObject obj in Player.Objects) {
				if (obj.tag == tag && obj.active) {
					return obj;
				}
			}
			return null;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static bool mouseButtonUp;
		internal static bool escapeDown;

		public static bool GetMouseButtonUp( int button )
		{
			return button == 0 && mouseButtonUp;
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return key == KeyCode.Escape && escapeDown;
		}
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;

		/// <summary>
		/// The level is loaded at the end of the frame.
		/// </summary>
		public static void LoadLevel( string name )
		{
			Player.pendingLevel = name;
		}

		public static void Quit()
		{
			Console.WriteLine( "Application.Quit" );
			PlayerPrefs.Save();
			Player.HasQuit = true;
		}

		public static void OpenURL( string url )
		{
			Console.WriteLine( "Application.OpenURL " + url );
		}
	}

	/// <summary>
	/// Kept in a plain text file, one key a line: int or string, the key and the value, separated
	/// by tabs. Its path is the environment variable PLAYERPREFS, else PlayerPrefs.txt in the working
	/// directory. It is read at start and written by Save and on quit.
	/// </summary>
	public static class PlayerPrefs
	{
		private static string path = Environment.GetEnvironmentVariable( "PLAYERPREFS" ) ?? "PlayerPrefs.txt";
		private static Dictionary<string, object> prefs = Read();

		private static Dictionary<string, object> Read()
		{
			Dictionary<string, object> read = new Dictionary<string, object>();
			if (File.Exists( path )) {
				foreach (string line in File.ReadAllLines( path )) {
					string[] parts = line.Split( '\t' );
					read[parts[1]] = parts[0] == "int" ? (object)int.Parse( parts[2] ) : parts[2];
				}
			}
			return read;
		}

		public static int GetInt( string key, int defaultValue = 0 )
		{
			object value;
			return prefs.TryGetValue( key, out value ) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt( string key, int value )
		{
			prefs[key] = value;
		}

		public static string GetString( string key, string defaultValue = "" )
		{
			object value;
			return prefs.TryGetValue( key, out value ) && value is string ? (string)value : defaultValue;
		}

		public static void SetString( string key, string value )
		{
			prefs[key] = value;
		}

		public static bool HasKey( string key )
		{
			return prefs.ContainsKey( key );
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pref in prefs) {
				lines.Add( (pref.Value is int ? "int" : "string") + "\t" + pref.Key + "\t" + pref.Value );
			}
			File.WriteAllLines( path, lines );
		}
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}

	public static class Mathf
	{
		public static int Clamp( int value, int min, int max )
		{
			return Math.Min( Math.Max( value, min ), max );
		}

		/// <summary>
		/// t is held to 0..1.
		/// </summary>
		public static float Lerp( float a, float b, float t )
		{
			return a + (b - a) * Math.Min( Math.Max( t, 0f ), 1f );
		}
	}

	public static class Time
	{
		public static float timeSinceLevelLoad
		{
			get { return Player.framesSinceLevelLoad * Player.FrameTime; }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color( 1f, 1f, 1f, 1f ); }
		}

		public static Color yellow
		{
			get { return new Color( 1f, 0.92f, 0.016f, 1f ); }
		}

		public override string ToString()
		{
			return string.Format( CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a );
		}
	}

	public struct Vector2
	{
		public float x, y;

		public override string ToString()
		{
			return string.Format( CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y );
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe( float time, float value )
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve( params Keyframe[] keys )
		{
			this.keys = keys;
		}

		/// <summary>
		/// Interpolates linearly between the keys, in time order, and holds the end values.
		/// </summary>
		public float Evaluate( float time )
		{
			if (keys.Length == 0) {
				return 0f;
			}
			for (int i = 0; i < keys.Length; ++i) {
				if (time <= keys[i].time) {
					if (i == 0) {
						return keys[0].value;
					}
					Keyframe from = keys[i - 1];
					return Mathf.Lerp( from.value, keys[i].value, (time - from.time) / (keys[i].time - from.time) );
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
