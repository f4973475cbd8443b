/*
 * Checks the data layer and several widgets against the game's fixed data: prize and icon
 * factories, shop pricing under sales, master-list lookups, description proxies, battle
 * configuration, ad providers, asset bundles, raw image loading and localization. Each test builds
 * its objects with GameTest helpers such as Scene, StartServer, Device, Frames and Until. Tests
 * that change shared state put it back before they end: the language through
 * SetCurrentLanguage(null), the Tapjoy switches, and a tutorial script's ReportSteps. Without
 * that, later tests would read the changed values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataJobsTests : GameTest
{
	/// <summary>
	/// Builds a prize set with one prize per given type, in order, with amounts left at their
	/// defaults.
	/// </summary>
	private static DungeonStagePrizeSetData PrizeSet(params ServerPrizeType[] types)
	{
		return new DungeonStagePrizeSetData { Prizes = types.Select(t => new DungeonStagePrizeData { Prize = new ServerPrizeData { PrizeType = t } }).ToList() };
	}

	[Fact]
	public void J18_PrizeAndIconFactories()
	{
		var prizePrefab = new GameObject("PrizeWidget", typeof(ServerPrizeGUI));
		var rewardPrefab = new GameObject("RewardWidget", typeof(DailyRewardsGUI));
		prizePrefab.SetActive(false);
		rewardPrefab.SetActive(false);
		// Each prefab gets a Pool object with the same name before the manager is built.
		new GameObject("PrizeWidget").AddComponent<Pool>().prefab = prizePrefab;
		new GameObject("RewardWidget").AddComponent<Pool>().prefab = rewardPrefab;
		var widgets = Scene<ServerPrizeGUIManager>(m => { m.serverPrizeGUIPrefab = prizePrefab; m.rewardsPrizeGUIPrefab = rewardPrefab; });
		// The two widgets must be separate objects, and they come back active even though the
		// prefab is inactive.
		ServerPrizeGUI[] prizes = widgets.GetServerPrizeGUI(2);
		Assert.NotSame(prizes[0], prizes[1]);
		Assert.True(prizes[1].gameObject.activeInHierarchy);
		// Returning the widgets deactivates them, and the next single request hands back one of
		// them, so widgets are reused.
		widgets.ReturnPoolObjects(prizes);
		Assert.False(prizes[0].gameObject.activeSelf);
		Assert.Contains(widgets.GetServerPrizeGUI(), prizes);
		Assert.NotNull(Assert.Single(widgets.GetRewardPrizeGUI(1)));

		var icons = Scene<ServerPrizeIconFactory>(f =>
		{
			f.IconHero = Art("hero");
			f.specificHeroesPrizeIcons = new[] { new SpecificHeroesPrizeIcon { avatarId = "knight", sprite = Art("knight") } };
		});
		// PrizeId hero_knight leads to avatar knight, which has its own sprite, so that sprite is
		// used instead of IconHero.
		Assert.Equal("knight", icons.GetIcon(new ServerPrizeData { PrizeType = ServerPrizeType.Hero, PrizeId = "hero_knight" }).name);

		var eventIcon = Scene<EventShopIconGUI>();
		eventIcon.Show(new EventData { EventShopIcon = "gems_small" });
		// A plain sprite name is shown as a sprite, so the URL image object stays off.
		Assert.False(eventIcon.shopIconURL.gameObject.activeSelf);
		eventIcon.Show(new EventData { EventShopIcon = "gems_smal" });
		// After a second Show with the unmatched name gems_smal, the sprite is still gems_small.
		Assert.Equal("gems_small", eventIcon.shopIcon.sprite.name);
		var eventBackground = Scene<EventShopBackgroundGUI>();
		eventBackground.Show(new EventData { EventShopBackground = "bundle" });
		eventBackground.Show(new EventData { EventShopBackground = "event_bg" });
		// Likewise, showing event_bg after bundle leaves the background sprite as bundle.
		Assert.Equal("bundle", eventBackground.background.sprite.name);
	}

	[Fact]
	public void PrizeAndShopIconRules()
	{
		var icons = Scene<ServerPrizeIconFactory>(f =>
		{
			f.IconHero = Art("hero");
			f.IconEnergy = Art("energy");
			f.specificHeroesPrizeIcons = new[] { new SpecificHeroesPrizeIcon { avatarId = "knight", sprite = Art("knight") } };
		});
		// A hero with no sprite of its own, and a PrizeId not found at all, both fall back to
		// IconHero.
		Assert.Equal("hero", icons.GetIcon(new ServerPrizeData { PrizeType = ServerPrizeType.Hero, PrizeId = "hero_mage" }).name);
		Assert.Equal("hero", icons.GetIcon(new ServerPrizeData { PrizeType = ServerPrizeType.Hero, PrizeId = "no_such_prize" }).name);
		// RefillEnergy uses the same icon as Energy.
		Assert.Equal("energy", icons.GetIcon(new ServerPrizeData { PrizeType = ServerPrizeType.RefillEnergy }).name);
		var skills = Scene<SkillIconFactory>(f => f.skillBackgrounds = new[] { new SkillIconFactory.SkillBackground { factionName = "Forest", sprite = Art("forest") } });
		Assert.Equal("forest", skills.GetBackgroundForSkillByFaction("Forest").name);
		// Faction names match case-sensitively: Forest finds the background, forest gives null.
		Assert.Null(skills.GetBackgroundForSkillByFaction("forest"));
		Assert.Null(SpecialDungeonsIconFactory.Instance.GetIcon("dungeon_fire"));

		var eventIcon = Scene<EventShopIconGUI>();
		// A URL is recognized even with an upper-case scheme. The check runs right after Show,
		// before any frame, so the answer from that address does not matter; only the switch to
		// the URL image is tested.
		eventIcon.Show(new EventData { EventShopIcon = "HTTP://127.0.0.1:9/icon.png" });
		Assert.False(eventIcon.shopIcon.gameObject.activeSelf);
		Assert.True(eventIcon.shopIconURL.processing.activeSelf);
		// An EventData with no icon at all turns both images off.
		eventIcon.Show(new EventData());
		Assert.False(eventIcon.shopIconURL.gameObject.activeSelf || eventIcon.shopIcon.gameObject.activeSelf);
	}

	[Fact]
	public void J19_ShopEntries()
	{
		StartServer();
		int now = GameServer.Instance.GetServerTimeNow();
		// A sale on gold_small that started 10 seconds ago and ends in 10: 30 percent off the
		// price and 50 percent more goods.
		GameData.Instance.ActiveLimitedTimeSales = new[] { new ActiveLimitedTimeSaleData { ShopEntryId = "gold_small", PriceDiscountPercent = 30, AmountIncreasePercent = 50, StartTime = now - 10, EndTime = now + 10 } };
		ShopEntry gold = ShopMasterList.Instance.GetEntryById("gold_small");
		Assert.True(gold.ShowInShop);
		GUI3DLocalization.Instance.SetCurrentLanguage("en-US");
		Assert.Equal("Pile of gold", gold.NameLocalizable.ToString());
		GUI3DLocalization.Instance.SetCurrentLanguage("es-ES");
		Assert.Equal("Montón de oro", gold.NameLocalizable.ToString());
		// Setting the language back to null makes later lookups follow GameSettings again (see
		// J26_Localization).
		GUI3DLocalization.Instance.SetCurrentLanguage(null);
		// With a base of 10 gems, 30 percent off gives 7. Passing false gives the undiscounted 10.
		// The gold cost is 0, and the amount percent is 100 plus the 50 percent increase, which is
		// 150.
		Assert.Equal((7, 10, 0, 150), (gold.GetCostGems(now), gold.GetCostGems(now, false), gold.GetCostGold(now), gold.GetAmountPercent(now)));
		Assert.Equal(ShopScreenTabIndex.Gold, gold.GetShopScreenTabIndex());
		ShopEntry gems = ShopMasterList.Instance.GetEntryById("gems_small");
		// In the editor no store product is registered, so this text comes from the game data; the
		// device cases below show the store's strings being used.
		Assert.Equal("$ 4.99", gems.GetInAppPrice());
		Assert.Equal(ShopScreenTabIndex.Gems, gems.GetShopScreenTabIndex());
		ShopEntry refill = ShopMasterList.Instance.GetEntryById("refill_energy");
		Assert.Equal(ShopScreenTabIndex.Energy, refill.GetShopScreenTabIndex());
		Assert.True(refill.ValidateCanBePurchased());
		// At 60 single-player energy the refill is refused, while at the starting energy it was
		// allowed.
		GameData.Instance.PlayerData.SinglePlayerEnergy.Amount = 60;
		Assert.False(refill.ValidateCanBePurchased());
	}

	/// <summary>
	/// gold_america is shown only to players in the US who are not spenders. Canada and France are
	/// refused, and a US spender loses the entry too.
	/// </summary>
	[Theory]
	[InlineData("US", false, true)]
	[InlineData("CA", false, false)]
	[InlineData("FR", false, false)]
	[InlineData("US", true, false)]
	public void ShopEntryCountryAndSpenderRules(string country, bool spender, bool shown)
	{
		StartServer();
		GameData.Instance.CountryCode = country;
		PlayerProfileManager.Instance.SetSpender(spender);
		Assert.Equal(shown, ShopMasterList.Instance.GetEntryById("gold_america").ShowInShop);
	}

	/// <summary>
	/// The base gold cost is 150, as the last two rows show. In one, the sale's single allowed
	/// purchase (ActionsLimit 1) is already used. In the other, the sale starts 20 seconds from
	/// now. Neither changes the price. A 67 percent discount gives 150 × 33 / 100 = 49.5, rounded
	/// down to 49. Discounts of 100 and 150 percent would reach zero or below, so the cost is held
	/// at 1.
	/// </summary>
	[Theory]
	[InlineData(67, 0, 0, 49)]
	[InlineData(100, 0, 0, 1)]
	[InlineData(150, 0, 0, 1)]
	[InlineData(50, 1, 0, 150)]
	[InlineData(50, 0, 20, 150)]
	public void ShopEntryCostsUnderSales(int discount, int purchases, int startsIn, int cost)
	{
		StartServer();
		int now = GameServer.Instance.GetServerTimeNow();
		GameData.Instance.ActiveLimitedTimeSales = new[] { new ActiveLimitedTimeSaleData { ShopEntryId = "gold_america", PriceDiscountPercent = discount, ActionsLimit = 1, StartTime = now + startsIn, EndTime = now + 60 } };
		GameData.Instance.PlayerData.EventProgressData.SalePurchases["gold_america"] = purchases;
		Assert.Equal(cost, ShopMasterList.Instance.GetEntryById("gold_america").GetCostGold(now));
	}

	/// <summary>
	/// On Android the store's own string is reshaped. US$4.99 becomes $ 4.99 and EUR4,99 becomes
	/// EUR 4,99, with a space after the leading currency text. A price already ending in its
	/// symbol, 4,99 €, is kept as it is. An iPhone with no registered product falls back to the
	/// data price with a trailing currency code, 4.99 USD.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.Android, "US$4.99", "USD", "$ 4.99")]
	[InlineData(RuntimePlatform.Android, "EUR4,99", "EUR", "EUR 4,99")]
	[InlineData(RuntimePlatform.Android, "4,99 €", "EUR", "4,99 €")]
	[InlineData(RuntimePlatform.IPhonePlayer, null, null, "4.99 USD")]
	public void ShopEntryInAppPriceOnDevice(RuntimePlatform platform, string storePrice, string currency, string shown)
	{
		Device(platform);
		if (storePrice != null)
		{
			IAPManager.Instance.AddProduct("com.game.gems_small", storePrice, currency);
		}
		Assert.Equal(shown, ShopMasterList.Instance.GetEntryById("gems_small").GetInAppPrice());
	}

	[Fact]
	public void J20_MasterLists()
	{
		StartServer();
		SinglePlayerMasterList stages = SinglePlayerMasterList.Instance;
		// Stages come back in data order.
		Assert.Equal(new[] { "campaign1_normal_1", "campaign1_normal_2" }, stages.GetEntriesByCampaignIdAndDifficulty("campaign1", SinglePlayerDifficulty.Normal).Select(e => e.Id));
		// An unknown campaign gives null rather than an empty list; compare the tier lookup below.
		Assert.Null(stages.GetEntriesByCampaignIdAndDifficulty("campaign9", SinglePlayerDifficulty.Hard));
		// Hard unlocks once campaign1_normal_2, the last Normal stage of campaign1, is in the
		// played list.
		Assert.False(stages.IsDifficultyUnlocked(SinglePlayerDifficulty.Hard));
		GameData.Instance.PlayerData.PlayedStageIds.Add("campaign1_normal_2");
		Assert.True(stages.IsDifficultyUnlocked(SinglePlayerDifficulty.Hard));
		// A skill's values are read as a list: 50 and 60 for skill_heal.
		Assert.Equal(new[] { 50, 60 }, SkillMasterList.Instance.GetEntryById("skill_heal").Values);
		Assert.Equal(15, SquadCapacityLevelMasterList.Instance.GetEntryByLevel(1).Capacity);
		Assert.Equal(2, SummonScrollsMasterList.Instance.Entries.Count);
		// Tier lookups keep data order and give an empty result, not null, for a tier with no
		// rows.
		Assert.Equal(new[] { "transmutation_tier1_gold", "transmutation_tier1_gems" }, TransmutationPrizesMasterList.Instance.GetEntriesByTier(1).Select(e => e.Id));
		Assert.Empty(TransmutationPrizesMasterList.Instance.GetEntriesByTier(9));
		Assert.Equal("start_1", TutorialStepMasterList.Instance.GetEntryByIdAndStep(TutorialStepMasterList.TUTORIAL_START, 1).Id);
	}

	[Fact]
	public void SquadCapacityLevelsAndCosts()
	{
		SquadCapacityLevelMasterList levels = SquadCapacityLevelMasterList.Instance;
		// From these results, level 0 holds 10 heroes and level 1 holds 15. So 10 needs level 0,
		// 11 needs level 1, 25 needs level 3, and 26 is beyond every level and gives -1.
		Assert.Equal(new[] { 0, 1, 3, -1 }, new[] { 10, 11, 25, 26 }.Select(levels.GetLevelNeededForCapacity));
		// Going from 0 to 3 costs 350, the sum over levels 1 to 3. Going from 2 to 6 costs only
		// level 3's 200, since no levels exist past 3. A target below the start costs 0.
		Assert.Equal(350, levels.GetGemsCostToUpgradeToLevel(0, 3));
		Assert.Equal(200, levels.GetGemsCostToUpgradeToLevel(2, 6));
		Assert.Equal(0, levels.GetGemsCostToUpgradeToLevel(2, 1));
		Assert.Null(levels.GetEntryByLevel(4));
	}

	[Fact]
	public void TutorialStepLookupsAndReportRanges()
	{
		TutorialStepMasterList steps = TutorialStepMasterList.Instance;
		// GetFirstSteps gives step 0 of each tutorial, start before quest.
		Assert.Equal(new[] { "start_0", "quest_0" }, steps.GetFirstSteps().Select(s => s.Id));
		Assert.Equal("quest_1", steps.GetLastEntryById(TutorialStepMasterList.TUTORIAL_QUEST).Id);
		Assert.Null(steps.GetEntryByIdAndStep(TutorialStepMasterList.TUTORIAL_QUEST, 2));
		// A null tutorial Id gives null instead of throwing.
		Assert.Null(steps.GetEntryByIdAndStep(null, 0));
		// A tutorial with no step rows gives an empty result.
		Assert.Empty(steps.GetStepsById(TutorialStepMasterList.TUTORIAL_RUNES));
		// The stub Debug writes to Console.Error, so swapping the error writer captures what
		// building a step list logs.
		TextWriter stderr = Console.Error;
		var log = new StringWriter();
		Console.SetError(log);
		new TutorialStepMasterList();
		TutorialScript quest = TutorialScriptMasterList.Instance.GetScriptById("script_quest");
		// Raising quest's ReportSteps to 3 makes the next build log script_quest, while
		// script_start is never named. The value goes back to 2 because the script object is
		// shared through the Instance list and later tests read it.
		quest.ReportSteps = 3;
		new TutorialStepMasterList();
		quest.ReportSteps = 2;
		Console.SetError(stderr);
		Assert.DoesNotContain("script_start", log.ToString());
		Assert.Contains("script_quest", log.ToString());
	}

	[Fact]
	public void J21_DescriptionProxies()
	{
		var label = Scene<GUI3DText>();
		var stone = new LuckyStoneDescriptionProxy(new LuckyStoneEntry { Description = "LUCKY_STONE_DESC", Bonus = 5 });
		var runes = new RuneSetDescriptionProxy(new RuneSetEntry { Description = "RUNE_SET_DESC", Pieces = 4, Bonus = 10 });
		GUI3DLocalization.Instance.SetCurrentLanguage("en-US");
		// Fireball at level 2 deals 120. The label follows later language changes without SetTags
		// being called again.
		label.SetTags(new SkillDescriptionProxy(SkillMasterList.Instance.GetEntryById("skill_fireball"), 2));
		Assert.Equal("Deals 120 fire damage", label.text);
		// The proxies' ToString fills in the entry's localized description with its numbers, in
		// whatever language is current.
		Assert.Equal("+5 luck", stone.ToString());
		Assert.Equal("4 pieces: +10 attack", runes.ToString());
		GUI3DLocalization.Instance.SetCurrentLanguage("es-ES");
		Assert.Equal("Inflige 120 de daño de fuego", label.text);
		Assert.Equal("4 piezas: +10 de ataque", runes.ToString());
		GUI3DLocalization.Instance.SetCurrentLanguage(null);
	}

	[Fact]
	public void J22_BattleConfiguration()
	{
		// A campaign stage costs its EnergyCost of 4. Its prizes come as ranges: gold from 50 to
		// 150 and XP fixed at 20, as a drop row giving only an amount would produce.
		var stage = new BattleConfigurationParameters(SinglePlayerMasterList.Instance.GetEntryById("campaign1_normal_1"));
		Assert.Equal(4, stage.GetEnergyCost());
		Assert.Equal(new[] { "Gold 50-150", "XP 20-20" }, stage.GetServerPrizes().Select(p => p.PrizeType + " " + p.PrizeMinAmount + "-" + p.PrizeMaxAmount));
		StartServer();
		// An arena battle against an opponent at the player's own level costs 1 and gives a single
		// fixed PvP currency prize of 20.
		var arena = new BattleConfigurationParameters(new FindOpponentResultData { level = GameData.Instance.PlayerData.Level });
		Assert.Equal(1, arena.GetEnergyCost());
		ServerPrizeData pvp = Assert.Single(arena.GetServerPrizes());
		Assert.Equal((ServerPrizeType.PvpCurrency, 20, 20, 20), (pvp.PrizeType, pvp.PrizeAmount, pvp.PrizeMinAmount, pvp.PrizeMaxAmount));
		// An opponent level of 0 yields no prize at all.
		Assert.Empty(new BattleConfigurationParameters(new FindOpponentResultData { level = 0 }).GetServerPrizes());
		// A dungeon costs its EnergyRequirement. Its prizes are every set's prizes, flattened in
		// set order: Gold, then Gems and Hero.
		var dungeon = new BattleConfigurationParameters(new DungeonStageData { EnergyRequirement = 6, PrizeSets = new List<DungeonStagePrizeSetData> { PrizeSet(ServerPrizeType.Gold), PrizeSet(ServerPrizeType.Gems, ServerPrizeType.Hero) } });
		Assert.Equal(6, dungeon.GetEnergyCost());
		Assert.Equal(new[] { ServerPrizeType.Gold, ServerPrizeType.Gems, ServerPrizeType.Hero }, dungeon.GetServerPrizes().Select(p => p.PrizeType));
	}

	[Fact]
	public void J23_Ads()
	{
		var answers = new List<string>();
		var dummy = Scene<AdNetworkManager>();
		Frames();
		// In the editor setup the dummy provider answers true at once: both answers are in the
		// list before the object is destroyed, and no frame runs in between.
		dummy.RequestRewardVideo(ok => answers.Add("editor " + ok));
		dummy.ShowLastOfferWall(ok => answers.Add("editor " + ok));
		Assert.IsType<AdNetworkProviderDummy>(dummy.Provider);
		UnityEngine.Object.DestroyImmediate(dummy.gameObject);
		Device(RuntimePlatform.Android);
		// Static switches decide the Tapjoy provider's answers. They are set back to false at the
		// end so later tests start with nothing available.
		AdNetworkProviderTapjoy.VideoAvailable = AdNetworkProviderTapjoy.OfferWallAvailable = AdNetworkProviderTapjoy.UserCompletes = true;
		// The ad popup is registered before the manager is built, for ShowVideoReward below.
		Popups("AdNetworkPopup");
		var ads = Scene<AdNetworkManager>();
		Frames();
		ads.RequestRewardVideo(ok => answers.Add("video " + ok));
		Frames();
		ads.ShowLastRewardVideo(ok => answers.Add("watched " + ok));
		Frames();
		ads.RequestOfferWall(ok => answers.Add("wall " + ok));
		Frames();
		ads.ShowLastOfferWall(ok => answers.Add("offers " + ok));
		Frames();
		ads.ShowVideoReward(ok => answers.Add("popup " + ok));
		// Pressing OK on the popup that ShowVideoReward opened gives the answer popup True.
		GUI3DPopupManager.Instance.CurrentPopup.OkButton.onClick.Invoke();
		AdNetworkProviderTapjoy.VideoAvailable = AdNetworkProviderTapjoy.OfferWallAvailable = AdNetworkProviderTapjoy.UserCompletes = false;
		Assert.IsType<AdNetworkProviderTapjoy>(ads.Provider);
		// Every callback ran once, in the order of the requests.
		Assert.Equal(new[] { "editor True", "editor True", "video True", "watched True", "wall True", "offers True", "popup True" }, answers);
	}

	[Fact]
	public void AdBusyRules()
	{
		Device(RuntimePlatform.IPhonePlayer);
		AdNetworkProviderTapjoy.VideoAvailable = false;
		Popups("AdNetworkOfferWallPopup");
		var ads = Scene<AdNetworkManager>();
		var answers = new List<string>();
		// This request is answered false while the provider is still initializing.
		ads.RequestOfferWall(ok => answers.Add("initializing " + ok));
		Frames();
		ads.RequestRewardVideo(ok => answers.Add("video " + ok));
		// While a video request is still open the manager reports Busy, and ShowOfferWall is
		// answered false at once.
		Assert.True(ads.Busy);
		ads.ShowOfferWall(ok => answers.Add("busy " + ok));
		Frames();
		// No video was ever available, so there is none to show, and the answer is false.
		ads.ShowLastRewardVideo(ok => answers.Add("no video " + ok));
		ads.ShowOfferWall(ok => answers.Add("wall " + ok));
		// Declining the offer-wall popup with No gives false.
		GUI3DPopupManager.Instance.CurrentPopup.NoButton.onClick.Invoke();
		Assert.Equal(new[] { "initializing False", "busy False", "video False", "no video False", "wall False" }, answers);
	}

	[Fact]
	public void J24_AssetBundles()
	{
		Device(RuntimePlatform.Android);
		string root = BundleFiles("android");
		var bundles = Scene<AssetBundlesManager>(m => { m.androidUrlRoot = root; m.showDownloadingInfo = true; });
		Frames();
		// Before StartDownload the label reads Download not started.
		Assert.Equal("Download not started", Assert.Single(GUI.Labels));
		bundles.StartDownload();
		Until(() => bundles.IsDownloadComplete);
		Frames();
		Assert.Equal("Download complete", Assert.Single(GUI.Labels));
		Assert.Equal(100f, bundles.DownloadProgress);
		// Bundle names match case-insensitively (Hero_Pack), but an asset the bundle lacks gives
		// null.
		GameObject knight = bundles.GetPrefab("Hero_Pack", "knight");
		Assert.Equal("knight", knight.name);
		Assert.Null(bundles.GetPrefab("hero_pack", "dragon"));
		// IsHeroDownloaded takes a bundle/asset path.
		Assert.True(bundles.IsHeroDownloaded("hero_pack/mage"));
		Assert.False(bundles.HasToDownloadBundle("arena"));
		// Unloading destroys prefabs already handed out, so the engine-style null check is true,
		// yet a later GetPrefab loads the asset again.
		bundles.UnloadAssetBundles();
		Assert.True(knight == null);
		Assert.NotNull(bundles.GetPrefab("hero_pack", "knight"));
	}

	[Fact]
	public void AssetBundleProgressAndCache()
	{
		string root = BundleFiles("webplayer");
		// With default settings, which do not use bundles in the editor, StartDownload finishes at
		// once and no bundle needs downloading.
		var shortcut = Scene<AssetBundlesManager>();
		shortcut.StartDownload();
		Assert.True(shortcut.IsDownloadComplete && shortcut.IsCacheLoadedComplete);
		Assert.False(shortcut.HasToDownloadBundle("hero_pack"));
		UnityEngine.Object.DestroyImmediate(shortcut.gameObject);
		// Bundles are used in the editor but the download is paused after the cache has loaded, so
		// progress can be read part way through.
		Action<AssetBundlesManager> setup = m => { m.webplayerUrlRoot = root; m.useAssetBundlesInEditor = m.editorPauseDownload = m.showDownloadingInfo = true; };
		var first = Scene(setup);
		first.StartDownload();
		Until(() => first.IsCacheLoadedComplete);
		Frames();
		Assert.Equal("Download progress: 10%\nCurrent bundle: arena_9f", Assert.Single(GUI.Labels));
		// The bundle name matches case-insensitively, and before the first download hero_pack
		// still needs fetching.
		Assert.True(first.HasToDownloadBundle("HERO_PACK"));
		Assert.False(first.IsHeroDownloaded("hero_pack/knight"));
		first.editorPauseDownload = false;
		Until(() => first.IsDownloadComplete);
		UnityEngine.Object.DestroyImmediate(first.gameObject);

		// The cache folder, not the cdn copy, decides what counts as downloaded. Removing
		// hero_pack's cdn file leaves the hero downloaded, while removing arena's cache folder
		// makes arena download again.
		File.Delete(Path.Combine(Application.persistentDataPath, "cdn", "hero_pack_1a2b"));
		Directory.Delete(Path.Combine(Application.persistentDataPath, "AssetBundleCache", "arena_9f"), true);
		var second = Scene(setup);
		second.StartDownload();
		Until(() => second.IsCacheLoadedComplete);
		Frames();
		Assert.Equal("Download progress: 55%\nCurrent bundle: arena_9f", Assert.Single(GUI.Labels));
		Assert.True(second.IsHeroDownloaded("hero_pack/knight"));
		Assert.True(second.HasToDownloadBundle("arena"));
		second.editorPauseDownload = false;
		Until(() => second.IsDownloadComplete);
		// GetAssetBundle also matches names case-insensitively.
		Assert.NotNull(second.GetAssetBundle("Arena"));
	}

	[Fact]
	public void J25_RawImageLoader()
	{
		string folder = Path.Combine(Application.persistentDataPath, "art");
		Directory.CreateDirectory(folder);
		byte[] png = { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 3, 0, 0, 0, 2, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
		File.WriteAllBytes(Path.Combine(folder, "a.png"), png);
		string url = new Uri(Path.Combine(folder, "a.png")).AbsoluteUri;
		// setNativeSizeAfterLoading makes the RectTransform take the loaded texture's pixel size,
		// here 3 by 2. The processing object shows only while loading.
		var loader = Scene<RawImageLoader>(l => l.setNativeSizeAfterLoading = true);
		var image = loader.GetComponent<RawImage>();
		loader.LoadFromUrl(url);
		Assert.True(loader.processing.activeSelf);
		Until(() => image.texture != null);
		Assert.False(loader.processing.activeSelf);
		Assert.Equal(new Vector2(3, 2), loader.GetComponent<RectTransform>().sizeDelta);
		// The download is stored under persistentDataPath as one raw-image-loader-* file holding
		// the exact bytes.
		string cached = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "raw-image-loader-*"));
		Assert.Equal(png, File.ReadAllBytes(cached));

		var fromMemory = Scene<RawImageLoader>();
		fromMemory.LoadFromUrl(url);
		// A second loader for the same URL gets the very same texture object from memory at once,
		// with no processing shown.
		Assert.Same(image.texture, fromMemory.GetComponent<RawImage>().texture);
		Assert.False(fromMemory.processing.activeSelf);

		// A file cached by an earlier run for an image no longer at its URL
		string gone = new Uri(Path.Combine(folder, "gone.png")).AbsoluteUri;
		// The cache file is named raw-image-loader- followed by the upper-case hex MD5 of the
		// URL's ASCII bytes. A copy under that name lets a URL with no file behind it still load,
		// straight from disk.
		File.Copy(cached, Path.Combine(Application.persistentDataPath, "raw-image-loader-" + Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes(gone)))));
		var fromFile = Scene<RawImageLoader>();
		fromFile.LoadFromUrl(gone);
		Assert.Equal(3, fromFile.GetComponent<RawImage>().texture.width);
		Assert.False(fromFile.processing.activeSelf);

		// A download still under way when a cached image is asked for does not replace it
		png[19] = 5;
		File.WriteAllBytes(Path.Combine(folder, "wide.png"), png);
		string wide = new Uri(Path.Combine(folder, "wide.png")).AbsoluteUri;
		var switched = Scene<RawImageLoader>();
		switched.LoadFromUrl(wide);
		switched.LoadFromUrl(url);
		var later = Scene<RawImageLoader>();
		later.LoadFromUrl(wide);
		// Waiting on the later loader of wide guarantees that wide's download has finished before
		// checking that switched still shows the first texture.
		Until(() => later.GetComponent<RawImage>().texture != null);
		Assert.Same(image.texture, switched.GetComponent<RawImage>().texture);
	}

	[Fact]
	public void J26_Localization()
	{
		// The text is bound to key DAILY_BATTLES in table Missions and updates itself when the
		// language changes.
		var text = Scene<GUI3DText>(t => { t.xml = "Missions"; t.id = "DAILY_BATTLES"; });
		GUI3DLocalization.Instance.SetCurrentLanguage("en-US");
		Assert.Equal("Win battles today", text.text);
		GUI3DLocalization.Instance.SetCurrentLanguage("es-ES");
		Assert.Equal("Gana batallas hoy", text.text);
		// A key missing from the table returns the fallback supplied by the caller.
		Assert.Equal("fallback", GUI3DLocalization.Instance.GetText("Missions", "NO_SUCH_TEXT", "fallback"));
		GameSettings.Instance.language = "es-ES";
		// With a null language the settings' language is used, and it is read again on every
		// lookup. The text stays Spanish here, and GetText turns English once the setting is
		// changed. The setting is left at en-US afterwards.
		GUI3DLocalization.Instance.SetCurrentLanguage(null);
		Assert.Equal("Gana batallas hoy", text.text);
		GameSettings.Instance.language = "en-US";
		Assert.Equal("Win battles today", GUI3DLocalization.Instance.GetText("Missions", "DAILY_BATTLES"));
	}
}
