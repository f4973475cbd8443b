using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the app: an empty scene, its own saved-data folder, the game's statics as at
/// start. It fails on an exception that a frame logged.
/// </summary>
public abstract class GameTest : IDisposable
{
	private static readonly (Type type, string field)[] AppStatics =
	{
		(typeof(TeamScreen), "openedCount"), (typeof(TeamScreen), "promptedOffer"), (typeof(GameSettingsProfileTab), "waitingServer"),
		(typeof(GameSettings), "instance"), (typeof(GUI3DLocalization), "instance"),
	};

	protected GameTest()
	{
		FrameDriver.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		foreach (var (type, field) in AppStatics)
		{
			type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		GameData.Instance = new GameData();
		RawImageLoader.ClearCache();
	}

	public void Dispose()
	{
		Exception[] logged = FrameDriver.Exceptions.ToArray();
		FrameDriver.Reset();
		if (logged.Length > 0)
		{
			throw new AggregateException("A frame logged an exception", logged);
		}
	}

	protected static void Frames(int count = 1, float deltaTime = 1f / 30f)
	{
		for (var i = 0; i < count; i++)
		{
			FrameDriver.RunFrame(deltaTime);
		}
	}

	/// <summary>Builds an object as the scene would hold it and activates it (Awake, OnEnable).</summary>
	protected static T Scene<T>(Action<T> setup = null) where T : Component
	{
		var component = SceneBuilder.Build<T>();
		setup?.Invoke(component);
		component.gameObject.SetActive(true);
		return component;
	}

	/// <summary>Starts the game's server stand-in, which fills GameData, and lets its first frame run.</summary>
	protected static GameServer StartServer()
	{
		var server = GameServer.Instance;
		Frames();
		return server;
	}
}
