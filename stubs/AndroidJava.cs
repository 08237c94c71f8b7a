// Stand-in for Unity's bridge to Android's Java classes: there is no Java here. A class is found by
// its Java name among the stand-in classes of this assembly (UnityPlayer.cs), a call goes to the
// stand-in's method of the Java name called, and objects handed back come wrapped.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected Type type;
		protected object instance;

		protected AndroidJavaObject()
		{
		}

		internal AndroidJavaObject( object instance )
		{
			this.instance = instance;
			type = instance.GetType();
		}

		public void Call( string methodName, params object[] args )
		{
			type.GetMethod( methodName ).Invoke( instance, args );
		}

		public T Call<T>( string methodName, params object[] args )
		{
			return Wrap<T>( type.GetMethod( methodName ).Invoke( instance, args ) );
		}

		public T GetStatic<T>( string fieldName )
		{
			return Wrap<T>( type.GetField( fieldName ).GetValue( null ) );
		}

		/// <summary>
		/// Lets go of the Java object; a later call on this wrapper fails.
		/// </summary>
		public void Dispose()
		{
			instance = null;
			type = null;
		}

		private static T Wrap<T>( object value )
		{
			if (value != null && typeof(T) == typeof(AndroidJavaObject)) {
				return (T)(object)new AndroidJavaObject( value );
			}
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className )
		{
			type = typeof(AndroidJavaClass).Assembly.GetType( className, true );
		}
	}
}
