using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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

	/// <summary>Runs frames, giving background downloads time, until done holds.</summary>
	protected static void Until(Func<bool> done, int maxFrames = 2000)
	{
		for (var i = 0; i < maxFrames && !done(); i++)
		{
			Frames();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}

	/// <summary>Builds an object as the scene would hold it (under parent if given) and activates it (Awake, OnEnable).</summary>
	protected static T Scene<T>(Action<T> setup = null, Component parent = null) where T : Component
	{
		var component = SceneBuilder.Build<T>(null, parent ? parent.transform : null);
		setup?.Invoke(component);
		component.gameObject.SetActive(true);
		return component;
	}

	/// <summary>Lays out plain popups under the names the game opens them by, hidden until shown.</summary>
	protected static void Popups(params string[] names)
	{
		foreach (string name in names)
		{
			SceneBuilder.Build<GUI3DPopup>(name);
		}
	}

	/// <summary>A blank sprite named name, as the scene's reference to an art asset.</summary>
	protected static Sprite Art(string name)
	{
		return Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0f, 0f, 1f, 1f), Vector2.zero);
	}

	/// <summary>The name of the one child of layout that is shown.</summary>
	protected static string ShownChild(Component layout)
	{
		return layout.GetComponentsInChildren<Transform>().Single(t => t.parent == layout.transform).name;
	}

	/// <summary>Runs the app on a device (Android or IPhonePlayer) rather than in the editor.</summary>
	protected static void Device(RuntimePlatform platform)
	{
		Application.platform = platform;
		Application.isEditor = false;
	}

	/// <summary>
	/// Writes a bundle server's files (version 7, a manifest named manifestName-7 listing hero_pack and arena) to a
	/// folder, points the game's server URL there and returns the folder's URL.
	/// </summary>
	protected static string BundleFiles(string manifestName)
	{
		string root = Path.Combine(Application.persistentDataPath, "cdn");
		Directory.CreateDirectory(root);
		File.WriteAllText(Path.Combine(root, "getAssetBundleVersion"), "7\r\n");
		File.WriteAllText(Path.Combine(root, manifestName + "-7"), "{\"manifest\": {\"hero_pack_1a2b\": \"1a2b\", \"arena_9f\": \"9f\"}}");
		File.WriteAllText(Path.Combine(root, "hero_pack_1a2b"), "{\"assets\": [\"knight\", \"mage\"]}");
		File.WriteAllText(Path.Combine(root, "arena_9f"), "{\"assets\": [\"ArenaMap\"]}");
		GameData.Instance.GameServerURL = new Uri(Path.Combine(root, "server")).AbsoluteUri;
		return new Uri(root).AbsoluteUri + "/";
	}

	/// <summary>Starts the game's server stand-in, which fills GameData, and lets its first frame run.</summary>
	protected static GameServer StartServer()
	{
		var server = GameServer.Instance;
		Frames();
		return server;
	}
}
