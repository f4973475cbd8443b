/*
 * Drives camera, buff, hit-flash, projectile, shader, button, waiting-screen, popup and music
 * components through simulated frames and checks the transforms, material values, UI state and
 * sound ids they produce. Each test builds its subject with Scene<T> or SceneBuilder, sets fields
 * in the setup callback, then steps time with Frames, where the optional second argument is the
 * per-frame step. The tests mutate shared singletons such as GameLogic, GameSettings,
 * SoundManager, TutorialManager and Application, so each one sets the state it relies on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class VisualJobsTests : GameTest
{
	/// <summary>
	/// Compares by Euclidean distance, so the tolerance bounds the combined error of all three
	/// axes; the failure message prints both vectors.
	/// </summary>
	private static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);
	}

	[Fact]
	public void J32_BattleCamera()
	{
		// Entering PlayingBattle first matters: the follow test shows the camera does not move
		// outside that state.
		GameLogic.Instance.SwitchToState(GameState.PlayingBattle, MainSubState.None);
		var camera = Scene<BattleCamera>(b => b.gameObject.AddComponent<Camera>());
		var cam = camera.Cam;
		// With no map attached the camera renders no layers; OnBattleCreated raises the mask to -1
		// (every layer) and OnBattleDestroyed drops it back to 0.
		Assert.Equal(0, cam.cullingMask);
		var skybox = new Material(Shader.Find("Skybox/Cubemap"));
		var map = Scene<WorldMap>(w =>
		{
			w.skybox = skybox;
			w.ambientLight = Color.green;
			w.backgroundColor = Color.blue;
			w.mapCameraInfo.defaultCamera.transform.position = new Vector3(0, 5, -10);
			w.mapCameraInfo.defaultCamera.fieldOfView = 50;
			w.mapCameraInfo.bossCamera.transform.position = new Vector3(0, 8, -14);
			w.mapCameraInfo.bossCamera.fieldOfView = 40;
			// One-length clips give the intro and end boss cameras a finite run, so the later
			// Frames(40) can outlast the intro and hand rendering back.
			w.mapCameraInfo.introBossCamera.GetComponent<Animation>().clip = new AnimationClip { length = 1 };
			w.mapCameraInfo.endBossCamera.GetComponent<Animation>().clip = new AnimationClip { length = 1 };
		});
		// Takes pose and field of view from the map's default camera, and skybox, ambient light
		// and background color from the map itself, writing them to the camera and RenderSettings.
		camera.OnBattleCreated(map);
		Assert.Equal(new Vector3(0, 5, -10), camera.transform.position);
		Assert.Equal(50f, cam.fieldOfView);
		Assert.Equal(-1, cam.cullingMask);
		Assert.Equal(CameraClearFlags.Skybox, cam.clearFlags);
		Assert.Same(skybox, RenderSettings.skybox);
		Assert.Equal(Color.green, RenderSettings.ambientLight);
		Assert.Equal(Color.blue, cam.backgroundColor);
		// Both moves use the same 0.2 argument; after 3 frames x must sit strictly between start 0
		// and target 4, which rules out a jump, and 60 frames later it is within 0.85 of the
		// target.
		camera.SmoothPositionTo(new Vector3(4, 5, -10), 0.2f);
		camera.SmoothFovTo(30, 0.2f);
		Frames(3);
		Assert.InRange(camera.transform.position.x, 0.1f, 3.9f);
		Frames(60);
		Near(new Vector3(4, 5, -10), camera.transform.position, 0.85f);
		Assert.Equal(30f, cam.fieldOfView, 1);
		// The camera keeps looking at the origin: forward equals the negated, normalized position,
		// so sliding along x also turns it.
		Near(-camera.transform.position.normalized, camera.transform.forward);
		// A boss phase disables the battle camera, enables the map's intro boss camera and snaps
		// the battle camera to the boss pose (0,8,-14) with fov 40 while it is hidden.
		camera.OnPhaseTransitionEnded(new TurnBattleSimulation.SimulationPhaseConfiguration { HasBoss = true });
		Assert.False(cam.enabled);
		Assert.True(map.mapCameraInfo.introBossCamera.GetComponent<Camera>().enabled);
		Assert.Equal(new Vector3(0, 8, -14), camera.transform.position);
		Assert.Equal(40f, cam.fieldOfView);
		// After the one-length intro clip has run out, the battle camera is enabled again and no
		// animated camera is reported as playing.
		Frames(40);
		Assert.True(cam.enabled);
		Assert.False(camera.IsPlayingAnimatedCameras);
		// Teardown restores an empty culling mask, a solid color clear and black ambient light.
		camera.OnBattleDestroyed();
		Assert.Equal(0, cam.cullingMask);
		Assert.Equal(CameraClearFlags.Color, cam.clearFlags);
		Assert.Equal(Color.black, RenderSettings.ambientLight);
	}

	[Fact]
	public void BattleCamera_FollowsAndShakesOnlyInBattle()
	{
		var camera = Scene<BattleCamera>(b => b.gameObject.AddComponent<Camera>());
		var left = new GameObject("left").transform;
		var right = new GameObject("right").transform;
		right.position = new Vector3(4, 0, 0);
		// Targets are at x 0 and x 4, so the expected resting point is their midpoint (2,0) pulled
		// back to z -10.
		camera.SmoothFollow(new[] { left, right }, 10f);
		Frames(30);
		// Outside PlayingBattle the follow has no effect, and the camera stays at the origin.
		Assert.Equal(Vector3.zero, camera.transform.position);
		GameLogic.Instance.SwitchToState(GameState.PlayingBattle, MainSubState.None);
		Frames(60);
		Near(new Vector3(2, 0, -10), camera.transform.position);
		// In the editor, editorDontMove freezes the camera at (2,0,-10) even though right moves to
		// 8. With isEditor false the flag no longer holds it, and it reaches the new midpoint
		// (4,0,-10).
		camera.editorDontMove = true;
		right.position = new Vector3(8, 0, 0);
		Frames(30);
		Near(new Vector3(2, 0, -10), camera.transform.position);
		Application.isEditor = false;
		Frames(60);
		Near(new Vector3(4, 0, -10), camera.transform.position);
		// GameSettings is shared, so the test sets disableShake explicitly. A shake moves the
		// camera within 3 frames and settles back within 40. With shake disabled it stays within
		// 0.0001, and the setting is then reset for later tests.
		GameSettings.Instance.disableShake = false;
		camera.Shake(0.5f);
		Frames(3);
		Assert.True(Vector3.Distance(new Vector3(4, 0, -10), camera.transform.position) > 0.001f);
		Frames(40);
		Near(new Vector3(4, 0, -10), camera.transform.position);
		GameSettings.Instance.disableShake = true;
		camera.Shake(0.5f);
		Frames(3);
		Near(new Vector3(4, 0, -10), camera.transform.position, 0.0001f);
		GameSettings.Instance.disableShake = false;
	}

	[Fact]
	public void J33_BuffMarkers()
	{
		// Attack has start/end FX lasting 1; Defense has both particle references nulled to cover
		// markers without effects.
		var prefab = SceneBuilder.Build<AvatarBuffElement>("AttackBuff");
		prefab.type = AttributeModifierClassification.Attack;
		prefab.startEndFX.duration = 1f;
		var plain = SceneBuilder.Build<AvatarBuffElement>("DefenseBuff");
		plain.type = AttributeModifierClassification.Defense;
		plain.ps = plain.startEndFX = null;
		var factory = Scene<AvatarBuffFactory>(f => f.prefabs = new[] { prefab, plain });
		// A classification with no prefab gives null rather than an instance.
		Assert.Null(factory.GetBuff(AttributeModifierClassification.Speed));
		var buff = factory.GetBuff(AttributeModifierClassification.Attack);
		// The first request leaves ten child objects under the factory.
		Assert.Equal(10, factory.transform.childCount);
		// At 0.05 per frame: after 0.4 the scale is 0.6–0.8 with the mesh still hidden; by 0.65 it
		// is 1.01 and the mesh and looping particles are on. EndBuff hides the mesh and stops
		// particles at once, then the scale shrinks to 0.5–0.7 after 0.25 and the object is
		// inactive after 0.65.
		buff.StartBuff(true);
		Assert.True(buff.startEndFX.isPlaying);
		Frames(8, 0.05f);
		Assert.InRange(buff.transform.localScale.x, 0.6f, 0.8f);
		Assert.False(buff.meshRenderer.enabled);
		Frames(5, 0.05f);
		Assert.Equal(1.01f, buff.transform.localScale.x, 3);
		Assert.True(buff.meshRenderer.enabled);
		Assert.True(buff.ps.isPlaying);
		buff.EndBuff();
		Assert.False(buff.meshRenderer.enabled);
		Assert.False(buff.ps.isPlaying);
		Frames(5, 0.05f);
		Assert.InRange(buff.transform.localScale.x, 0.5f, 0.7f);
		Frames(8, 0.05f);
		Assert.False(buff.gameObject.activeSelf);
		// The deactivated marker is the one handed out again for the same classification.
		Assert.Same(buff, factory.GetBuff(AttributeModifierClassification.Attack));

		// A marker without looping particles grows in and shows all the same
		var noLoop = factory.GetBuff(AttributeModifierClassification.Defense);
		// With no FX the marker reaches scale 1.01 and shows its mesh within two frames.
		noLoop.StartBuff(true);
		Frames(2);
		Assert.True(noLoop.meshRenderer.enabled);
		Assert.Equal(1.01f, noLoop.transform.localScale.x, 3);
	}

	[Fact]
	public void J34_HitFlash()
	{
		// ADDITIVE_COLOR is a shader property id, read back with GetColor to see the flash tint.
		var additive = MaterialConstants.Instance.ADDITIVE_COLOR;
		var material = new Material(Shader.Find("Plunderous/Character"));
		var hit = Scene<HitFX>(h => h.Initialize(new[] { material }));
		// A 0.3 red flash is full red on the first frame, has red between 0.75 and 0.85 two frames
		// later, and is black five frames after that.
		hit.StartImpact(0.3f, Color.red);
		Frames();
		Assert.Equal(Color.red, material.GetColor(additive));
		Frames(2);
		Assert.InRange(material.GetColor(additive).r, 0.75f, 0.85f);
		Frames(5);
		Assert.Equal(Color.black, material.GetColor(additive));
		// With the extra arguments, after 1 (8 × 0.125) the tint keeps green at 0.8 of red with
		// red between 0.35 and 0.85; after 3 in total red is back to 0.
		hit.StartImpact(1f, Color.red, true, 2);
		Frames(8, 0.125f);
		var tint = material.GetColor(additive);
		Assert.Equal(0.8f, tint.g / tint.r, 3);
		Assert.InRange(tint.r, 0.35f, 0.85f);
		Frames(16, 0.125f);
		Assert.Equal(0f, material.GetColor(additive).r);
	}

	[Fact]
	public void J35_ProjectileEffects()
	{
		var tint = MaterialConstants.Instance.TINT_COLOR;
		var effect = Scene<ProjectileScalingEffect>(p =>
		{
			p.usesTintColor = true;
			// The mesh's authored scale is 2, which is the value the fade-in must return to.
			p.projectileMeshTransform.localScale = new Vector3(2, 2, 2);
			var trailMaterial = new Material(Shader.Find("Trail"));
			trailMaterial.SetColor(tint, Color.white);
			p.trail.gameObject.AddComponent<Renderer>().sharedMaterial = trailMaterial;
		});
		var trail = effect.trail.GetComponent<Renderer>().material;
		// Initialize zeroes the mesh scale and starts the trail emitting.
		effect.Initialize(0.5f, 1f);
		Frames(3);
		Assert.True(effect.trail.emitting);
		Assert.Equal(Vector3.zero, effect.projectileMeshTransform.localScale);
		// At 0.125 per frame the scale reads 1 after 0.375 and the full 2 after 0.75.
		effect.StartFadeIn();
		Frames(3, 0.125f);
		Assert.Equal(1f, effect.projectileMeshTransform.localScale.x, 3);
		Frames(3, 0.125f);
		Assert.Equal(2f, effect.projectileMeshTransform.localScale.x, 3);
		// At 0.25 per frame the trail tint red is 0.875 after 0.75; by 1.25 the mesh is inactive,
		// the trail has stopped and red is 0.
		effect.StartFadeOut();
		Frames(3, 0.25f);
		Assert.Equal(0.875f, trail.GetColor(tint).r, 3);
		Frames(2, 0.25f);
		Assert.False(effect.projectileMeshTransform.gameObject.activeSelf);
		Assert.False(effect.trail.emitting);
		Assert.Equal(0f, trail.GetColor(tint).r, 3);
		var alpha = MaterialConstants.Instance.ALPHA;
		// The spear's alpha holds at 1 for 0.75 of fade-out, reads 0.75 at 1.0 and 0 at 1.25, and
		// then the mesh hides and the spear container's rotation is identity.
		var spear = Scene<ProjectileSpearEffect>(p => p.projectileMeshTransform.gameObject.AddComponent<Renderer>());
		var mesh = spear.projectileMeshTransform.GetComponent<Renderer>().material;
		spear.Initialize(0f, 1f);
		spear.StartFadeOut();
		Frames(3, 0.25f);
		Assert.Equal(1f, mesh.GetFloat(alpha));
		Frames(1, 0.25f);
		Assert.Equal(0.75f, mesh.GetFloat(alpha), 3);
		Frames(1, 0.25f);
		Assert.Equal(0f, mesh.GetFloat(alpha), 3);
		Assert.False(spear.projectileMeshTransform.gameObject.activeSelf);
		Assert.Equal(Quaternion.identity, spear.spearMeshContainer.localRotation);
	}

	[Fact]
	public void J36_ShaderGlobals()
	{
		// Only "Forest" has an edge color; any other faction, such as "Sea", gives black.
		var constants = Scene<MaterialConstants>(m => m.edges = new[] { new AwakenEdgeColor { faction = "Forest", color = Color.green } });
		Assert.Equal(Shader.PropertyToID("_TintColor"), constants.TINT_COLOR);
		Assert.Equal("Plunderous/CharacterAwaken", constants.HeroShaderAwaken.name);
		// After seven frames of 100 the _Bounded_Time global reads (35,100,200,300).
		Frames(7, 100f);
		Assert.Equal(new Vector4(35, 100, 200, 300), Shader.GetGlobalVector("_Bounded_Time"));
		Assert.Equal(Color.green, constants.GetAwakenEdgeColorForFaction("Forest"));
		Assert.Equal(Color.black, constants.GetAwakenEdgeColorForFaction("Sea"));
		// A copy of the hero shader that carries the same name but is a different object: in the
		// editor RefreshRendererMaterial keeps it, and outside the editor it replaces it with
		// constants.HeroShader itself.
		var bundled = Object.Instantiate(constants.HeroShader);
		bundled.name = "Plunderous/Character";
		var renderer = new GameObject("hero").AddComponent<Renderer>();
		renderer.sharedMaterial = new Material(bundled);
		constants.RefreshRendererMaterial(renderer);
		Assert.Same(bundled, renderer.sharedMaterial.shader);
		Application.isEditor = false;
		constants.RefreshRendererMaterial(renderer);
		Assert.Same(constants.HeroShader, renderer.sharedMaterial.shader);
		var shared = new Material(constants.HeroShader);
		// The material is shared, so the final assertion can prove the component wrote only to the
		// renderer's own material.
		var pirate = Scene<PirateShaderUpdate>(p =>
		{
			p.targetRenderer.sharedMaterial = shared;
			p.skinColor = new Color(0.5f, 0.25f, 0.1f, 1f);
			p.diffuseColor = Color.red;
			p.rimColor = Color.blue;
		});
		Frames();
		var own = pirate.targetRenderer.material;
		// Skin color comes out doubled, (0.5,0.25,0.1,1) to (1,0.5,0.2,2); the color matrix holds
		// diffuse red in column 0 and rim blue in column 2.
		Assert.Equal(new Color(1f, 0.5f, 0.2f, 2f), own.GetColor("_SkinColor"));
		Assert.Equal(new Vector4(1, 0, 0, 0), own.GetMatrix("_ColorMatrix").GetColumn(0));
		Assert.Equal(new Vector4(0, 0, 1, 0), own.GetMatrix("_ColorMatrix").GetColumn(2));
		Assert.False(shared.HasProperty("_SkinColor"));
	}

	[Fact]
	public void J37_Buttons()
	{
		// The language is fixed so the localized texts can be compared with English strings.
		GUI3DLocalization.Instance.SetCurrentLanguage("en-US");
		SceneBuilder.Build<TooltipScreen>("TooltipScreen");
		var tooltip = Scene<ButtonTooltip>(b =>
		{
			b.gameObject.AddComponent<Button>();
			b.gameObject.AddComponent<RectTransform>().localPosition = new Vector3(300, -200, 0);
			b.tooltipPosition = TooltipPosition.Bottom;
			b.offset = new Vector2(0, -20);
			b.textXML = "GameSettings";
			b.textId = "GIFT_CODE_NOT_FOUND";
			b.titleXML = "ConfirmationPopup";
			b.titleId = "CLOSE_GAME";
		});
		// A click opens the tooltip with text and title looked up from the XML and id pairs,
		// placed at y -270, 70 below the button, of which the offset supplies 20. No OK, Yes or No
		// buttons are shown.
		tooltip.GetComponent<Button>().onClick.Invoke();
		var popup = (TooltipScreen)GUI3DPopupManager.Instance.CurrentPopup;
		Assert.Equal("This gift code does not exist.", popup.messageText.text);
		Assert.Equal("Do you want to close the game?", popup.titleText.text);
		Assert.Equal(new Vector3(300, -270, 0), popup.transform.position);
		Assert.False(popup.OkButton.gameObject.activeSelf || popup.YesButton.gameObject.activeSelf || popup.NoButton.gameObject.activeSelf);

		// Show picks one child: an in-app price wins, then gems above 0, else gold. An all-zero
		// call leaves the previous child and text as they were, hence the last "InApp:$0.99".
		var buy = Scene<BuyButtonUI>(b =>
		{
			foreach (var name in new[] { "Gold", "Gems", "InApp" })
			{
				new GameObject(name).transform.SetParent(b.layout.transform, false);
			}
		});
		var shown = new List<string>();
		foreach (var (gold, gems, inApp) in new[] { (100, 0, (string)null), (100, 5, null), (100, 5, "$0.99"), (0, 0, null) })
		{
			buy.Show(gold, gems, inApp);
			shown.Add(ShownChild(buy.layout) + ":" + buy.priceText.text);
		}
		Assert.Equal(new[] { "Gold:100", "Gems:5", "InApp:$0.99", "InApp:$0.99" }, shown);

		// Clicks on RealButton are forwarded to the wrapper's own onClick.
		var safe = Scene<ThreadSafeButton>(t => t.gameObject.AddComponent<Button>());
		var clicks = 0;
		safe.onClick.AddListener(() => clicks++);
		safe.RealButton.onClick.Invoke();
		Assert.Equal(1, clicks);

		// clicks already stands at 1. A 3-frame press fires pointer-down and the click, but no
		// hold. A 20-frame press fires hold, and the click after it is swallowed, so clicks stays
		// at 2.
		var hold = Scene<HoldTutorialButton>();
		int held = 0, downs = 0;
		hold.AddOnHoldCallback(() => held++);
		hold.AddOnPointerDownCallback(() => downs++);
		hold.onClick.AddListener(() => clicks++);
		var pointer = new PointerEventData(EventSystem.current);
		hold.OnPointerDown(pointer);
		Frames(3);
		hold.OnPointerUp(pointer);
		hold.OnPointerClick(pointer);
		Assert.Equal((0, 1, 2), (held, downs, clicks));
		hold.OnPointerDown(pointer);
		Frames(20);
		hold.OnPointerUp(pointer);
		hold.OnPointerClick(pointer);
		Assert.Equal((1, 2, 2), (held, downs, clicks));

		// With no rects every point is valid. A rect (0,0,10,10) is taken relative to the position
		// (100,100), so (105,108) falls inside and passes while (95,105) lies outside and fails.
		var mask = Scene<RaycastMaskRects>(m => m.transform.position = new Vector3(100, 100, 0));
		Assert.True(mask.IsRaycastLocationValid(new Vector2(5, 5), null));
		mask.maskRects = new[] { new Rect(0, 0, 10, 10) };
		Assert.True(mask.IsRaycastLocationValid(new Vector2(105, 108), null));
		Assert.False(mask.IsRaycastLocationValid(new Vector2(95, 105), null));

		// The pop-in sound plays on creation and on intro transitions but not on the outro.
		var pop = Scene<PopFrontSound>();
		Assert.Equal(SndIdGame.SND_POP_UP_IN, SoundManager.Instance.lastGuiSound);
		SoundManager.Instance.lastGuiSound = SndIdGame.SND_NONE;
		pop.GetComponent<GUI3DTransition>().StartOutroTransition();
		Assert.Equal(SndIdGame.SND_NONE, SoundManager.Instance.lastGuiSound);
		pop.GetComponent<GUI3DTransition>().StartIntroTransition();
		Assert.Equal(SndIdGame.SND_POP_UP_IN, SoundManager.Instance.lastGuiSound);
	}

	[Fact]
	public void HoldTutorialButton_TutorialAndClickAfterHold()
	{
		var hold = Scene<HoldTutorialButton>();
		int held = 0, downs = 0, clicks = 0;
		hold.AddOnHoldCallback(() => held++);
		hold.AddOnPointerDownCallback(() => downs++);
		hold.onClick.AddListener(() => clicks++);
		var pointer = new PointerEventData(EventSystem.current);
		// During a tutorial a 20-frame hold fires neither the hold nor the pointer-down callback.
		TutorialManager.Instance.ExecuteTutorial(new TutorialStepEntry(), null);
		hold.OnPointerDown(pointer);
		Frames(20);
		Assert.Equal((0, 0), (held, downs));
		TutorialManager.Instance.FinishTutorial();
		// With executeOnClickAfterHolding set, a click after a completed hold is delivered instead
		// of swallowed.
		hold.executeOnClickAfterHolding = true;
		hold.OnPointerDown(pointer);
		Frames(20);
		hold.OnPointerClick(pointer);
		Assert.Equal((1, 1, 1), (held, downs, clicks));

		// A tap in the tutorial after a full hold clicks
		hold.executeOnClickAfterHolding = false;
		// A quick tap gets its click through even while a tutorial is running.
		TutorialManager.Instance.ExecuteTutorial(new TutorialStepEntry(), null);
		hold.OnPointerDown(pointer);
		hold.OnPointerClick(pointer);
		Assert.Equal(2, clicks);
	}

	[Fact]
	public void J38_WaitingServer()
	{
		// At 0.5 per frame with waitingDuration 2, the restart container is still hidden at 2.0
		// and shown at 2.5; Wait hides it and restarts the count, which the second round repeats.
		var server = StartServer();
		var waiting = Scene<WaitingServer>(w => w.waitingDuration = 2);
		for (var round = 0; round < 2; round++)
		{
			Frames(4, 0.5f);
			Assert.False(waiting.restartContainer.activeSelf);
			Frames(1, 0.5f);
			Assert.True(waiting.restartContainer.activeSelf);
			waiting.waitButton.onClick.Invoke();
			Assert.False(waiting.restartContainer.activeSelf);
		}
		Frames(5, 0.5f);
		// Cancel closes the confirmation without touching the server; only confirming restart sets
		// server.Error.
		waiting.restartButton.onClick.Invoke();
		Assert.True(waiting.confirmContainer.activeSelf);
		waiting.cancelRestartButton.onClick.Invoke();
		Assert.False(waiting.confirmContainer.activeSelf);
		Assert.False(server.Error);
		waiting.restartButton.onClick.Invoke();
		waiting.confirmRestartButton.onClick.Invoke();
		Assert.True(server.Error);
	}

	[Fact]
	public void J39_GearMaxedAndViewSpritesPopups()
	{
		SceneBuilder.Build<GearMaxedPopup>("GearMaxedPopup");
		SceneBuilder.Build<ViewSpritesPopup>(ViewSpritesPopup.POPUP_ID);
		var called = 0;
		PopupResult? result = null;
		// OK runs the parameter callback once, reports PopupResult.Ok to the close handler and
		// leaves no popup open.
		GUI3DPopupManager.Instance.ShowPopup("GearMaxedPopup", (p, r) => result = r, new GearMaxedPopup.GearMaxedPopupParameters(() => called++)).OkButton.onClick.Invoke();
		Assert.Equal(1, called);
		Assert.Equal(PopupResult.Ok, result);
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);
		var sprites = new List<Sprite> { Art("archer"), Art("mage") };
		ViewSpritesPopup.Show(sprites, null);
		var viewer = (ViewSpritesPopup)GUI3DPopupManager.Instance.CurrentPopup;
		// One item per sprite, in list order.
		Assert.Equal(sprites, viewer.scrollList.content.GetComponentsInChildren<ViewSpriteItem>().Select(item => item.img.sprite));
		// Showing again with one sprite rebuilds the list, so items from the previous call do not
		// remain.
		ViewSpritesPopup.Show(sprites.Take(1).ToList(), null);
		viewer = (ViewSpritesPopup)GUI3DPopupManager.Instance.CurrentPopup;
		Assert.Single(viewer.scrollList.content.GetComponentsInChildren<ViewSpriteItem>());
	}

	[Fact]
	public void J40_Music()
	{
		StartServer();
		var sound = SoundManager.Instance;
		Scene<MusicManagerGame>();
		GameLogic.Instance.SwitchToState(GameState.Main, MainSubState.None);
		Frames();
		// Main first plays the opening theme and, after 31 one-unit frames, the looping home
		// theme; battle switches to the battle theme, and returning to Main goes straight to the
		// home theme.
		Assert.Equal((int)SndIdGame.SND_MUSIC_HOME_THEME_OPENING, sound.currentMusicId);
		Frames(31, 1f);
		Assert.Equal((int)SndIdGame.SND_MUSIC_HOME_THEME, sound.currentMusicId);
		GameLogic.Instance.SwitchToState(GameState.PlayingBattle, MainSubState.None);
		Frames();
		Assert.Equal((int)SndIdGame.SND_MUSIC_BATTLE_THEME, sound.currentMusicId);
		GameLogic.Instance.SwitchToState(GameState.Main, MainSubState.None);
		Frames();
		Assert.Equal((int)SndIdGame.SND_MUSIC_HOME_THEME, sound.currentMusicId);
	}

	[Fact]
	public void MusicManager_TutorialResultsAndIPhonePause()
	{
		StartServer();
		var sound = SoundManager.Instance;
		Scene<MusicManagerGame>();
		GameLogic.Instance.SwitchToState(GameState.PlayingBattle, MainSubState.None);
		// A running tutorial overrides the battle theme with the tutorial theme.
		TutorialManager.Instance.ExecuteTutorial(new TutorialStepEntry(), null);
		Frames();
		Assert.Equal((int)SndIdGame.SND_MUSIC_TUTORIAL_THEME, sound.currentMusicId);
		TutorialManager.Instance.FinishTutorial();
		// On iPhone a pause stops music and the next frame resumes the battle theme once the
		// tutorial has finished; PostEndGame leaves music stopped.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Frames();
		FrameDriver.SendApplicationPause(true);
		Assert.False(sound.IsPlayingMusic());
		Frames();
		Assert.Equal((int)SndIdGame.SND_MUSIC_BATTLE_THEME, sound.currentMusicId);
		GameLogic.Instance.SwitchToState(GameState.PostEndGame, MainSubState.None);
		Frames(3);
		Assert.False(sound.IsPlayingMusic());
	}
}
