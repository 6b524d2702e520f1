using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	const string RemoveAds = "com.cyrivo.racetheplanes.removeads", AllPlanes = "com.cyrivo.racetheplanes.unlockallplanes", All = "com.cyrivo.racetheplanes.unlockall";
	JStore store;

	JStore Store()
	{
		// The more-games flag is cleared first because while it is set, store presses are ignored.
		WebViewTest.ismoreGamesShowing = false;
		store = Make("Store").AddComponent<JStore>();
		store.btn1 = Texture("Btn1", null, 0.2f);
		store.btn2 = Texture("Btn2", null, 0.5f);
		store.btn3 = Texture("Btn3", null, 0.8f);
		Run(0.3f);
		return store;
	}

	bool[] Shown()
	{
		return new[] { store.btn1.gameObject.activeSelf, store.btn2.gameObject.activeSelf, store.btn3.gameObject.activeSelf };
	}

	static void SavePlanes()
	{
		foreach (string plane in new[] { GameEnums.PlaneNumber2, GameEnums.PlaneNumber3, GameEnums.PlaneNumber4, GameEnums.PlaneNumber5 })
		{
			PlayerPrefs.SetString(plane, "true");
		}
	}

	[Fact]
	public void PlainStartInitialisesBillingAndTheEmptyInventoryChangesNothing()
	{
		Store();
		// The placeholder key is passed on unchanged, and the inventory query answers with no
		// purchases and three products.
		Assert.Equal("YOUR_GOOGLE_PLAY_PUBLIC_KEY", GoogleIAB.publicKey);
		Assert.Contains("queryInventorySucceededEvent. total purchases: 0, total skus: 3", log.ToString());
		Assert.Equal(new[] { true, true, true }, Shown());
		Assert.Equal("", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
	}

	[Theory]
	[InlineData(true, false, 0, false, true, true)]
	[InlineData(false, true, 11, true, false, true)]
	[InlineData(false, true, 12, true, false, false)]
	public void SavedPurchasesHideTheirButtonsAtStart(bool noAds, bool planes, int levels, bool first, bool second, bool third)
	{
		// A saved no-ads flag hides the first button; with planes 2 to 5 saved the second hides,
		// and the third hides only once 12 levels are unlocked, not at 11.
		PlayerPrefs.SetString(gameConfigs.NoAdsDone, noAds ? "true" : "");
		if (planes)
		{
			SavePlanes();
		}
		PlayerPrefs.SetInt(GameEnums.TotalUnlockedLevs, levels);
		Store();
		Assert.Equal(new[] { first, second, third }, Shown());
	}

	[Fact]
	public void OnePurchaseAtATimeAndTheUnpaidAnswerFreesTheNextPress()
	{
		Store();
		Press(store.btn1);
		Press(store.btn2);
		Press(store.btn2);
		Assert.Contains("Btn Click1", log.ToString());
		// Counts occurrences by splitting: the two presses on Btn2 log one click between them, and
		// nothing is hidden because no purchase was delivered.
		Assert.Equal(1, log.ToString().Split("Btn Click2").Length - 1);
		Assert.Equal(new[] { true, true, true }, Shown());
		// While the more-games view is showing, a press on Btn3 is not even logged.
		WebViewTest.ismoreGamesShowing = true;
		Run(0.3f);
		Press(store.btn3);
		Assert.DoesNotContain("Btn Click3", log.ToString());
	}

	[Theory]
	[InlineData(RemoveAds, false, true, true, false)]
	[InlineData(AllPlanes, true, false, true, false)]
	[InlineData(All, true, false, false, true)]
	public void DeliveredPurchaseUnlocksAndHidesItsButton(string product, bool first, bool second, bool third, bool levels)
	{
		Store();
		// Each delivered product hides its button; the unlock-all product also hides the plane
		// button and sets 12 levels, but leaves ads on.
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = product });
		Assert.Equal(new[] { first, second, third }, Shown());
		Assert.Equal(!first, PlayerPrefs.GetString(gameConfigs.NoAdsDone) == "true");
		Assert.Equal(!second, PlayerPrefs.GetString(GameEnums.PlaneNumber5) == "true");
		Assert.Equal(levels ? 12 : 0, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
	}

	[Fact]
	public void OwnedItemInTheInventoryIsRestored()
	{
		Store();
		// Restoring no-ads and unlock-all from the inventory hides all three buttons, as purchases
		// would.
		GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase> { new GooglePurchase { productId = RemoveAds }, new GooglePurchase { productId = All } }, new List<GoogleSkuInfo>());
		Assert.Equal(new[] { false, false, false }, Shown());
		Assert.Equal("true", PlayerPrefs.GetString(GameEnums.PlaneNumber2));
		Assert.Equal(12, PlayerPrefs.GetInt(GameEnums.TotalUnlockedLevs));
	}

	[Fact]
	public void NoAdsOnceTheStoreHasSavedNoAdsDone()
	{
		// gameConfigs registers itself as mee on creation; it shows the level-fail ad, then, once
		// the store has saved no-ads, adds no page for level complete.
		gameConfigs configs = Make("gameConfigs").AddComponent<gameConfigs>();
		Assert.Same(configs, gameConfigs.mee);
		AdNetwork.shownPages.Clear();
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
		Assert.Equal(new[] { gameConfigs.LEVELFAIL_page }, AdNetwork.shownPages);
		Store();
		GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = RemoveAds });
		gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page);
		Assert.Single(AdNetwork.shownPages);
	}
}

public class GamesServiceTests : SceneTest
{
	[Fact]
	public void SignInSetsTheFlagUntilTheObjectIsDeactivated()
	{
		// Sign-in answers a frame after start; once the object is inactive, a later init over 0.3
		// seconds no longer sets the flag.
		gameConfigs.ForMobile = true;
		GSConfig.isSignG = false;
		GameObject config = Make("GSConfig");
		config.AddComponent<GSConfig>();
		Host.Frame(0.1f);
		Assert.False(GSConfig.isSignG);
		Host.Frame(0.1f);
		Assert.True(GSConfig.isSignG);
		GSConfig.isSignG = false;
		config.SetActive(false);
		PlayGameServices.init("YOUR_PLAY_GAMES_APP_ID", true, true, true);
		Run(0.3f);
		Assert.False(GSConfig.isSignG);
	}

	[Fact]
	public void AchievementsFollowTheLevelReached()
	{
		gameConfigs.ForMobile = true;
		PlayGameServices.unlockedAchievements.Clear();
		// Level 5 unlocks the first two achievements; at level 10, with the list not cleared in
		// between, it holds five entries.
		MenuPage.currentLevel = 5;
		GSConfig.checkAchievments();
		Assert.Equal(new[] { GSConfig.ACH_1, GSConfig.ACH_2 }, PlayGameServices.unlockedAchievements);
		MenuPage.currentLevel = 10;
		GSConfig.checkAchievments();
		Assert.Equal(5, PlayGameServices.unlockedAchievements.Count);
	}
}
