/*
 * Checks in-app purchases from the menu store, the map and the dog picker, reading requests back
 * from the printed billing calls. By default nothing is paid, so requests go out but grant
 * nothing. Setting GoogleIAB.paidForTests makes each request succeed at once so the grant can be
 * checked. OpenStore runs an optional setup after Game.Start and before the menu builds, so saved
 * ownership shapes which unlock buttons show.
 */
using System;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	static void Click(string handler, string button, float seconds)
	{
		Game.Send(handler, "OnButtonClick", button);
		Host.Run(seconds);
	}

	// The menu with the daily bonus claimed, then the store opened: state Store.
	static void OpenStore(Action owned = null)
	{
		Game.Start();
		owned?.Invoke();
		Host.Run(2);
		Game.Send("MenuPageHandler", "onDailyBonusClaim");
		Click("MenuPageHandler", "Store", 1.2f);
	}

	static int[] Packs => new[] { StaticVariables._iShop1Coin, StaticVariables._iShop2Coin, StaticVariables._iShop3Coin, StaticVariables._iShop4Coin, StaticVariables._iShop5Coin, StaticVariables._iShop6Coin };

	static int Purchases(string printed, string sku) => printed.Split("GoogleIAB: purchase " + sku + " ").Length - 1;

	[Fact]
	public void MenuStore_PackLabelsOwnedUnlocksHiddenUnpaidPurchasesGrantNothingAndHome()
	{
		// With all 60 levels saved as unlocked, the all-levels button is hidden and both dog
		// buttons stay.
		OpenStore(() => PlayerPrefs.SetInt("UnlockedLevels", 60));
		Assert.Equal(e_MENUSTATE.Store, StaticVariables.mMenuState);
		for (int i = 0; i < 6; i++) Assert.Equal(Packs[i].ToString(), Game.Text("Pack" + (i + 1)));
		Assert.Equal((false, true, true), (Game.Active("AllLevels"), Game.Active("AllDogs"), Game.Active("AllLevelsAndDogs")));
		string printed = Game.Printed(() => { Click("MenuPageHandler", "AllDogs", 0.3f); Click("MenuPageHandler", "AllLevelsAndDogs", 0.3f); });
		Assert.Equal((1, 1), (Purchases(printed, "all_dogs"), Purchases(printed, "all_levels_and_dogs")));
		Assert.Equal(("10000000", e_MENUSTATE.Store), (PlayerPrefs.GetString("UnlockedDogs"), StaticVariables.mMenuState));
		Click("MenuPageHandler", "Home", 1.6f);
		Assert.Equal((false, e_MENUSTATE.Menu), (Game.Active("StorePage"), StaticVariables.mMenuState));
	}

	[Fact]
	public void PurchaseGrant_EachSkuGrantsItsGoodsAndRefreshesTheShop()
	{
		// RequestToInApp indices map as follows: 0 is no ads, 1 all dogs, 2 all levels and 3 both;
		// 4 to 9 are the six coin packs in Packs order, so index 6 adds Packs[2].
		for (int i = 0; i < 10; i++)
		{
			OpenStore();
			GoogleIAB.paidForTests = true;
			AdsManager.Instance.RequestToInApp(i);
			Assert.Equal((i == 0 ? "true" : "", i == 1 || i == 3 ? "11111111" : "10000000", i == 2 || i == 3 ? 60 : 1, i >= 4 ? Packs[i - 4] : 0),
				(PlayerPrefs.GetString(gameConfigs.NoAdsDone), PlayerPrefs.GetString("UnlockedDogs"), PlayerPrefs.GetInt("UnlockedLevels"), PlayerPrefs.GetInt("TotalCoins")));
			Host.Run(2);
			// No-ads leaves the store open; every other grant closes it and shows the menu.
			Assert.Equal((i == 0, i == 0 ? e_MENUSTATE.Store : e_MENUSTATE.Menu), (Game.Active("StorePage"), StaticVariables.mMenuState));
			StorePageHandler store = MenuPageHandler.Instance._gStore.GetComponent<StorePageHandler>();
			// Owned unlocks hide their buttons. The combined button hides only for index 3.
			Assert.Equal((i != 1 && i != 3, i != 2 && i != 3, i != 3), (store.btn_CatUnlock.activeSelf, store.btn_LvlUnlock.activeSelf, store.btn_LvlCatUnlock.activeSelf));
		}
	}

	[Fact]
	public void UnlockButtons_MapAndDogPickerAskOncePerTapAndHideOnceOwned()
	{
		Game.Start();
		Host.Run(2);
		Game.Send("MenuPageHandler", "onDailyBonusClaim");
		Click("MenuPageHandler", "Play", 4);
		Assert.Equal(e_MENUSTATE.LevelSelection, StaticVariables.mMenuState);
		// Unpaid, the map's unlock request goes out but the button and the state stay as they
		// were.
		string printed = Game.Printed(() => Click("LevelSelectionManager", "UnlockLevels", 0.3f));
		Assert.Equal((1, e_MENUSTATE.LevelSelection, true), (Purchases(printed, "all_levels"), StaticVariables.mMenuState, Game.Active("UnlockLevels")));
		Click("LevelSelectionManager", "DogSelection", 2);
		Assert.Equal(e_MENUSTATE.DogSelection, StaticVariables.mMenuState);
		// Paid, the dog unlock hides its own button at once, while the map's all-levels button
		// stays active.
		GoogleIAB.paidForTests = true;
		printed = Game.Printed(() => Click("LevelSelectionManager", "UnlockDogs", 0.3f));
		Assert.Equal((1, e_MENUSTATE.DogSelection, false, true),
			(Purchases(printed, "all_dogs"), StaticVariables.mMenuState, Game.Active("UnlockDogs"), LevelSelectionManager.Instance._unlockAllLevels.activeSelf));
		Click("LevelSelectionManager", "Back", 2);
		// Granting all levels directly hides the map's unlock button once back on the map.
		AdsManager.Instance.RequestToInApp(2);
		Assert.False(Game.Active("UnlockLevels"));
	}
}
