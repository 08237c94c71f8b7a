// Starts each test as the game starts, at the main menu, with the levels that example/levels.txt
// declares, and keeps what the game prints.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

public abstract class GameTest : IDisposable
{
	private StringWriter output = new StringWriter();

	static GameTest()
	{
		Environment.SetEnvironmentVariable( "PLAYERPREFS", Path.Combine( Path.GetTempPath(), "Game.Tests.PlayerPrefs.txt" ) );
	}

	protected GameTest()
	{
		Console.SetOut( output );
		PlayerPrefs.DeleteAll();
		AndroidPurchases.PurchasableItems.Clear();
		AndroidPurchases.PurchasedItems.Clear();
		Player.Levels.Clear();
		Player.Prefabs.Clear();
		Add( "MainMenu", Obj( "GameCenter", typeof(GameCenter) ), Obj( "Controller", typeof(SceneController_MainMenu) ) );
		Add( "ErrolsHome", Obj( "Controller", typeof(SceneController_ErrolsHome) ), Obj( "CityMapButton", typeof(MapHotspotButton), "LevelName", "CityMap" ) );
		Add( "CreditsScreen", Obj( "Controller", typeof(SceneController_Credits) ) );
		foreach (Type controller in new Type[] { typeof(SceneController_CityMap), typeof(SceneController_HouseMap), typeof(SceneController_JakesRoom),
			typeof(SceneController_Kitchen), typeof(SceneController_LivingRoom), typeof(SceneController_MichaelsRoom), typeof(SceneController_HoldingCell) }) {
			Add( controller.Name.Substring( "SceneController_".Length ), Obj( "Controller", controller ) );
		}
		Player.Prefabs["DeleteSaveWarning"] = new Prefab { Children = { "OKButton", "CancelButton" } };
		Player.Load( "MainMenu" );
	}

	/// <summary>
	/// The game's code threw nothing that the engine had to print.
	/// </summary>
	public void Dispose()
	{
		Assert.DoesNotContain( "Exception", Printed() );
	}

	protected static void Add( string level, params SceneObject[] objects )
	{
		if (!Player.Levels.ContainsKey( level )) {
			Player.Levels[level] = new List<SceneObject>();
		}
		Player.Levels[level].AddRange( objects );
	}

	/// <summary>
	/// An object with one component and its field values, given as name, value pairs.
	/// </summary>
	protected static SceneObject Obj( string name, Type component, params object[] fields )
	{
		SceneObject obj = new SceneObject( name, component );
		for (int i = 0; i < fields.Length; i += 2) {
			obj.Fields[(string)fields[i]] = fields[i + 1];
		}
		return obj;
	}

	/// <summary>
	/// What the game printed since the last call.
	/// </summary>
	protected string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	protected static OTSprite Sprite( string name )
	{
		return (OTSprite)OT.ObjectByName( name );
	}

	protected static string Level
	{
		get { return Application.loadedLevelName; }
	}
}
