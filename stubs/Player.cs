// Stand-in for what the Unity player does with the game's built scenes, which are not written: a
// table of levels and prefabs, loading a level (Awake on every component, then Start, then the
// destroys that Start asked for), and frames at a fixed time step (the frame's input, Update,
// coroutines, destroys, then a pending level load).
// An exception from the game's code is printed with its stack, as Unity's console shows it, and the
// run goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// An object of a level: a sprite carrying components, with their serialized field values by
	/// field name. A value is one of the field's type, or text: a number, true or false, t:v,t:v keys
	/// for an AnimationCurve, or for an OTObject field the name of an object of the level (empty for
	/// none). An OTObject field that no value sets is joined to the object of the field's own name.
	/// </summary>
	public class SceneObject
	{
		public string Name;
		public List<Type> Components = new List<Type>();
		public Dictionary<string, object> Fields = new Dictionary<string, object>();

		public SceneObject( string name, params Type[] components )
		{
			Name = name;
			Components.AddRange( components );
		}
	}

	/// <summary>
	/// What OT.CreateObject makes of a prefab: a tagged sprite with child sprites.
	/// </summary>
	public class Prefab
	{
		public string Tag = "Untagged";
		public List<string> Children = new List<string>();
	}

	public static class Player
	{
		public const float FrameTime = 1f / 32;

		public static Dictionary<string, List<SceneObject>> Levels = new Dictionary<string, List<SceneObject>>();
		public static Dictionary<string, Prefab> Prefabs = new Dictionary<string, Prefab>();
		public static List<GameObject> Objects = new List<GameObject>();
		public static bool HasQuit;

		internal static string pendingLevel;
		internal static int framesSinceLevelLoad;
		internal static OTObject pointer;
		private static List<Object> destroys = new List<Object>();
		private static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		public static void Load( string level )
		{
			Application.LoadLevel( level );
			Frame( null );
		}

		/// <summary>
		/// The pointer moves over the object and the button comes up on it.
		/// </summary>
		public static void Tap( string name )
		{
			Frame( delegate {
				OTObject target = Point( name );
				if (target) {
					Input.mouseButtonUp = true;
					if (target.onInput != null) {
						target.onInput( target );
					}
				}
			} );
		}

		public static void Hover( string name )
		{
			Frame( delegate { Point( name ); } );
		}

		/// <summary>
		/// Escape, Android's Back key, for one frame.
		/// </summary>
		public static void Back()
		{
			Frame( delegate { Input.escapeDown = true; } );
		}

		public static void Wait( float seconds )
		{
			for (int i = 0; i < Math.Ceiling( seconds / FrameTime ); ++i) {
				Frame( null );
			}
		}

		/// <summary>
		/// Calls the method on each script of the live objects of that name, as SendMessage does.
		/// </summary>
		public static void SendMessage( string objectName, string methodName, object value )
		{
			foreach (GameObject obj in Objects.ToArray()) {
				if (obj.name == objectName) {
					foreach (Component component in obj.components.ToArray()) {
						Send( component, methodName, value );
					}
				}
			}
		}

		internal static void Destroy( Object obj )
		{
			destroys.Add( obj );
		}

		internal static void StartCoroutine( MonoBehaviour behaviour, IEnumerator routine )
		{
			if (Step( routine )) {
				coroutines.Add( new KeyValuePair<MonoBehaviour, IEnumerator>( behaviour, routine ) );
			}
		}

		private static void Frame( Action input )
		{
			++framesSinceLevelLoad;
			if (input != null) {
				Run( input );
			}
			foreach (GameObject obj in Objects.ToArray()) {
				foreach (Component component in obj.components.ToArray()) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour && obj.activeSelf) {
						Start( behaviour );
						Send( behaviour, "Update" );
					}
				}
			}
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray()) {
				if (!coroutine.Key || !Step( coroutine.Value )) {
					coroutines.Remove( coroutine );
				}
			}
			DestroyNow();
			Input.mouseButtonUp = false;
			Input.escapeDown = false;
			if (pendingLevel != null) {
				LoadNow();
			}
		}

		private static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject obj in Objects.ToArray()) {
				Remove( obj );
			}
			coroutines.Clear();
			pointer = null;
			Application.loadedLevelName = level;
			framesSinceLevelLoad = 0;
			Console.WriteLine( "Loaded level " + level );

			List<SceneObject> scene;
			if (!Levels.TryGetValue( level, out scene )) {
				scene = new List<SceneObject>();
			}
			List<GameObject> made = new List<GameObject>();
			foreach (SceneObject declared in scene) {
				GameObject obj = Sprite( declared.Name ).gameObject;
				foreach (Type type in declared.Components) {
					if (type != typeof(OTSprite)) {
						obj.AddComponent( type );
					}
				}
				made.Add( obj );
			}
			for (int i = 0; i < scene.Count; ++i) {
				foreach (Component component in made[i].components) {
					foreach (FieldInfo field in component.GetType().GetFields( BindingFlags.Public | BindingFlags.Instance )) {
						SetField( component, field, scene[i].Fields );
					}
				}
			}
			foreach (GameObject obj in Objects.ToArray()) {
				foreach (Component component in obj.components.ToArray()) {
					Send( component, "Awake" );
				}
			}
			foreach (GameObject obj in Objects.ToArray()) {
				foreach (Component component in obj.components.ToArray()) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour && obj.activeSelf) {
						Start( behaviour );
					}
				}
			}
			DestroyNow();
		}

		private static void DestroyNow()
		{
			foreach (Object obj in destroys.ToArray()) {
				if (obj) {
					Console.WriteLine( "Destroyed " + obj );
					Remove( obj );
				}
			}
			destroys.Clear();
		}

		private static void SetField( Component component, FieldInfo field, Dictionary<string, object> values )
		{
			object value;
			bool isObject = typeof(OTObject).IsAssignableFrom( field.FieldType );
			if (!values.TryGetValue( field.Name, out value )) {
				if (!isObject) {
					return;
				}
				value = field.Name;
			}
			Run( delegate {
				string text = value as string;
				if (text == null || field.FieldType == typeof(string)) {
					field.SetValue( component, value );
				} else if (isObject) {
					field.SetValue( component, text == string.Empty ? null : Sprite( text ) );
				} else if (field.FieldType == typeof(AnimationCurve)) {
					List<Keyframe> keys = new List<Keyframe>();
					foreach (string key in text.Split( ',' )) {
						string[] parts = key.Split( ':' );
						keys.Add( new Keyframe( float.Parse( parts[0], CultureInfo.InvariantCulture ), float.Parse( parts[1], CultureInfo.InvariantCulture ) ) );
					}
					field.SetValue( component, new AnimationCurve( keys.ToArray() ) );
				} else {
					field.SetValue( component, Convert.ChangeType( text, field.FieldType, CultureInfo.InvariantCulture ) );
				}
			} );
		}

		/// <summary>
		/// The sprite of the live object of that name, made as a plain sprite where there is none.
		/// </summary>
		internal static OTSprite Sprite( string name )
		{
			OTSprite sprite = OT.ObjectByName( name ) as OTSprite;
			return sprite ? sprite : NewSprite( name );
		}

		/// <summary>
		/// A new object of that name in the running level, carrying a plain sprite.
		/// </summary>
		internal static OTSprite NewSprite( string name )
		{
			return (OTSprite)new GameObject( name ).AddComponent( typeof(OTSprite) );
		}

		/// <summary>
		/// Moves the pointer over the active object of that name, leaving the one it was over.
		/// </summary>
		private static OTObject Point( string name )
		{
			OTObject target = OT.ObjectByName( name );
			if (!target || !target.gameObject.activeSelf) {
				Console.WriteLine( "Nothing active to point at named " + name );
				return null;
			}
			OTObject old = pointer;
			pointer = target;
			if (target != old) {
				if (old && old.onMouseExitOT != null) {
					old.onMouseExitOT( old );
				}
				if (target.onMouseEnterOT != null) {
					target.onMouseEnterOT( target );
				}
			}
			return target;
		}

		private static void Remove( Object obj )
		{
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if (gameObject == null) {
				Component component = (Component)obj;
				component.gameObject.components.Remove( component );
				return;
			}
			foreach (Component component in gameObject.components) {
				component.destroyed = true;
			}
			foreach (Transform child in gameObject.transform.children) {
				Remove( child.gameObject );
			}
			Objects.Remove( gameObject );
		}

		private static void Start( MonoBehaviour behaviour )
		{
			if (!behaviour.started) {
				behaviour.started = true;
				Send( behaviour, "Start" );
			}
		}

		/// <summary>
		/// Calls the script's own method of that name, the most derived one, where it has one.
		/// </summary>
		private static void Send( Component component, string methodName, params object[] args )
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType) {
				MethodInfo method = type.GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
				if (method != null) {
					Run( delegate { method.Invoke( component, args ); } );
					return;
				}
			}
		}

		private static bool Step( IEnumerator routine )
		{
			bool more = false;
			Run( delegate { more = routine.MoveNext(); } );
			return more;
		}

		private static void Run( Action action )
		{
			try {
				action();
			} catch (TargetInvocationException e) {
				Console.WriteLine( e.InnerException );
			} catch (Exception e) {
				Console.WriteLine( e );
			}
		}
	}
}
