/*
 * Drives the lobby shop through its buttons and checks how each buy changes gold, crystals, owned
 * items, labels and message boxes. Each test signs in fresh, clicks its way to a shop, then reads
 * state back from Global.Player and the UI. Clicks go through SendMessage followed by a frame
 * step. Waits on server answers go through the wait overlay's key or through a watched value. The
 * billing plugin's purchase result is shared static state, so each test sets it before clicking.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	/// <summary>The shop as the host builds it in the lobby, signed in through the login against the server stand-in
	/// (a new player: 5000 gold, 10 crystals, 5 stars).</summary>
	public class ShopTests : ServerTest
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with the billing plugin
		/// answering false; only the tests that set true with a signature see a paid purchase.
		/// </summary>
		public ShopTests()
		{
			GoogleBillingPlugin.SetPurchaseResultForTest(false);
		}

		/// <summary>
		/// The outcome isn't asserted here: if the lobby never loads, the first Lobby lookup of the
		/// test fails instead.
		/// </summary>
		static void SignIn()
		{
			Application.LoadLevel("LoginScene");
			Player.Step(Frame);
			if (string.IsNullOrEmpty(LocalUserID.Get.m_szUserID)) GameObject.Find("LoginButton").SendMessage("OnClick");	// a new player signs in with the login button, a stored one at the start
			RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 15f);
			Player.Run(1f);
		}

		/// <summary>
		/// Transform.Find also reaches inactive children, unlike GameObject.Find, so hidden panels
		/// such as PaymentMenu can be fetched and their activeInHierarchy checked. A missing path
		/// gives null and throws on .gameObject.
		/// </summary>
		static GameObject Lobby(string path) { return GameObject.Find("LobbyPanel").transform.Find(path).gameObject; }

		static void Click(GameObject go)
		{
			go.SendMessage("OnClick");
			// One frame lets the click's handlers update labels and panels before the test reads
			// them.
			Player.Step(Frame);
		}

		static void Click(string path) { Click(Lobby(path)); }

		static string Text(string path) { return Lobby(path).GetComponent<UILabel>().text; }

		static string Box(string box) { return Text("CommonPanel/CommonMessageBox/" + box + "/Message"); }

		// clicks and waits for the server's answer to the request that the click sent
		static void Buy(string path, string waitKey = "StoreBuy")
		{
			Click(path);
			// If the click registered no wait under waitKey, the condition already holds and this
			// returns at once.
			RunUntil(() => !WaitNetworkMgr.Ins.IsUse(waitKey));
			Player.Step(Frame);
		}

		static int Owned(STOREITEM_VALUETYPE type)
		{
			// Maps the value type to its storage item's ID, then reads how many of that item the
			// inventory holds.
			return Global.Player.Inventory.FindStoreItem(GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, type).ItemID).Quantity;
		}

		static void OpenPayment(string button)
		{
			Click("CommonBottomMenuPrefab/" + button);
			Assert.True(Lobby("CommonBottomMenuPrefab/PaymentMenu").activeInHierarchy);
		}

		// waits for a change the server's answer makes (these buys show no wait overlay)
		static void Answered(Func<bool> done)
		{
			RunUntil(done);
			Player.Step(Frame);
		}

		[Fact]
		public void ACoinBuyThroughTheItemShopsButtonAddsTheGoodsTheServerAnswers()
		{
			SignIn();
			Click("CommonTopMenuPrefab/ControlGrid/02_Store");
			// 5000 starting gold minus 4000 leaves 1000, which the money label shows with a
			// thousands separator.
			Buy("StorePanelPrefab/ItemBuyButton");	// the checked Magnet: 3 for 4000 gold
			Assert.Equal(3, Owned(STOREITEM_VALUETYPE.MagneticRange));
			Assert.Equal(1000, Global.Player.Core);
			Assert.Equal("1,000", Text("CommonBottomMenuPrefab/MoneyLabel"));
			Assert.Equal("You got Magnet x3!", Box("EmptyMessageBox"));
		}

		[Fact]
		public void TheScoreBonusIsSoldInItsThreeGoodsAndItsPass()
		{
			SignIn();
			Click("CommonTopMenuPrefab/ControlGrid/02_Store");
			// Item111 only has to exist; the buy itself uses Item101, whose first goods gives one
			// Score Bonus.
			Assert.NotNull(Lobby("StorePanelPrefab/ItemList/Item111"));
			Click("StorePanelPrefab/ItemList/Item101");
			Assert.Equal("10 pcs", Text("StorePanelPrefab/ItemInfo/ContextFrame/Goods3/ItemCount"));
			Click("StorePanelPrefab/ItemInfo/ContextFrame/Goods1/BuyButton");
			Buy("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Assert.Equal(1, Owned(STOREITEM_VALUETYPE.ScoreBonus));
			Assert.Equal("You got Score Bonus!", Box("EmptyMessageBox"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ABuyWithoutEnoughCoinsShowsTheMessageChangesNothingAndOffersTheGoldShop()
		{
			SignIn();
			Click("CommonTopMenuPrefab/ControlGrid/02_Store");
			Click("StorePanelPrefab/ItemInfo/ContextFrame/Goods3/BuyButton");	// 10 Magnets for 12000 gold
			Assert.Equal("Buy Magnet x10 (10 pcs)?", Box("MBMessageBox"));
			// The confirmation comes first and the refusal after it, so gold stays 5000 and no
			// Magnet is added.
			Buy("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Assert.Equal("Not enough gold. Go to the gold shop?", Box("MBMessageBox"));
			Assert.Equal(5000, Global.Player.Core);
			Assert.Equal(0, Owned(STOREITEM_VALUETYPE.MagneticRange));
			// Accepting the refusal's offer opens the payment menu on the gold tab, whose first
			// offer is 10,000.
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Assert.True(Lobby("CommonBottomMenuPrefab/PaymentMenu").activeInHierarchy);
			Assert.Equal("Core Shop", Text("CommonBottomMenuPrefab/PaymentMenu/TopGrid/CoreTab/title"));
			Assert.Equal("10,000", Text("CommonBottomMenuPrefab/PaymentMenu/OfferPage/Offer1/CountLabel"));
		}

		[Fact]
		public void ACashBuyStaysUnpaidWithTheBillingStandInsAnswer()
		{
			SignIn();
			OpenPayment("CrystalShopButton");
			Assert.Equal("1,100", Text("CommonBottomMenuPrefab/PaymentMenu/OfferPage/Offer1/PriceLabel"));
			Assert.Equal("Buy", Text("CommonBottomMenuPrefab/PaymentMenu/OfferBuyButton/Label"));
			Click("CommonBottomMenuPrefab/PaymentMenu/OfferBuyButton");
			Assert.Equal("Buy 10 crystals?", Box("MBMessageBox"));
			// The click is sent without a frame step so the Payment wait is still held when its
			// key is read.
			Lobby("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton").SendMessage("OnClick");
			Assert.Equal("Payment", WaitNetworkMgr.Ins.GetKey());	// waiting for the billing's answer
			Player.Run(0.5f);
			Assert.False(WaitNetworkMgr.Ins.IsUse("Payment"));
			// After half a second the wait is released, and with a false billing answer the
			// crystals stay at the starting 10.
			Assert.Equal(10, Global.Player.Crystal);
		}

		[Fact]
		public void AGoldBuyInThePaymentMenuAddsTheGoldTheServerAnswers()
		{
			SignIn();
			OpenPayment("CoreShopButton");
			Click("CommonBottomMenuPrefab/PaymentMenu/OfferBuyButton");	// 10000 gold for 10 crystals
			Answered(() => Global.Player.Core != 5000);
			// Traced: 5000 + 10000 = 15000 gold, and 10 - 10 = 0 crystals.
			Assert.Equal(15000, Global.Player.Core);
			Assert.Equal(0, Global.Player.Crystal);
			Assert.Equal("15,000", Text("CommonBottomMenuPrefab/MoneyLabel"));
			Assert.Equal("10000 gold added.", Box("EmptyMessageBox"));
		}

		[Fact]
		public void APeriodItemBuyOfTheCheckedItemShowsItsDaysLeftAndFreesTheWait()
		{
			SignIn();
			Click("CommonTopMenuPrefab/ControlGrid/02_Store");
			Click("StorePanelPrefab/ItemList/Item112");
			Buy("StorePanelPrefab/ItemBuyButton");	// a Magnet Pass of 7 days for 3000 gold
			Assert.Equal(2000, Global.Player.Core);
			Assert.Equal("You got Magnet Pass!", Box("EmptyMessageBox"));
			// 5000 - 3000 leaves 2000 gold; the label reads 6 days while the expiry lies more than
			// six days ahead.
			Assert.Equal("6 days left", Text("StorePanelPrefab/ItemList/Item112/TimeLimitLabel"));
			Assert.True(Global.Player.Inventory.FindStoreItem(112).expiredDate > DateTime.Now.AddDays(6));
			Assert.Equal("", WaitNetworkMgr.Ins.GetKey());
		}

		[Fact]
		public void AnInGameBuyPaysTheStorePriceAndShowsTheGoldLeft()
		{
			SignIn();
			// The in-game shop is assembled by hand and kept inactive until every component and
			// field is wired. Awake only runs for components on an inactive object once that
			// object is activated, so it sees ItemID, IsEnhanced and PanelObj already set.
			var root = new GameObject("InGameItemShop");
			root.SetActive(false);
			var coreView = Widget<StoreCoreView>(root, "CoreView");
			// The core view gets this tag and a child named label, whose text is read after the
			// buy.
			coreView.tag = "InGameCoreLabel";
			Widget<UILabel>(coreView.gameObject, "label");
			var info = new GameObject("ItemInfo");
			info.transform.parent = root.transform;
			var context = Widget<ItemShopContext>(info, "ContextFrame");
			Widget<UILabel>(context.gameObject, "ItemName");
			Widget<UILabel>(context.gameObject, "ItemCount");
			var buy = Widget<ItemeInGameBuyBtn>(context.gameObject, "BuyButton");
			Widget<UILabel>(buy.gameObject, "CorePrice");
			var item = Widget<UICheckbox>(root, "Item102");
			var shop = item.gameObject.AddComponent<ItemShopBtn>();
			shop.ItemID = 102;
			shop.IsEnhanced = true;
			shop.PanelObj = info;
			root.SetActive(true);
			Player.Step(Frame);
			Assert.Equal("Magnet", context.transform.Find("ItemName").GetComponent<UILabel>().text);
			// Enhanced Magnet 102 costs 1500, so the buy leaves 5000 - 1500 = 3500 gold.
			Assert.Equal("1,500", buy.transform.Find("CorePrice").GetComponent<UILabel>().text);

			Click(buy.gameObject);
			RunUntil(() => !WaitNetworkMgr.Ins.IsUse("StoreBuy"));
			Player.Step(Frame);
			Assert.Equal(3500, Global.Player.Core);
			Assert.Equal(1, Owned(STOREITEM_VALUETYPE.MagneticRange));
			Assert.Equal("3,500", coreView.transform.Find("label").GetComponent<UILabel>().text);
		}

		/// <summary>
		/// Children created under the inactive root stay inactive in the hierarchy until the root
		/// is activated.
		/// </summary>
		static T Widget<T>(GameObject parent, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}

		// ---- the rules and error paths the buys rest on

		[Fact]
		public void APaidPurchaseSendsThePaymentWhichTheServerRefusesAndAddsNoCrystals()
		{
			SignIn();
			OpenPayment("CrystalShopButton");
			// A true result with a signature makes the client send the payment to the server,
			// which answers with error 1.
			GoogleBillingPlugin.SetPurchaseResultForTest(true, "signed");
			Click("CommonBottomMenuPrefab/PaymentMenu/OfferBuyButton");
			Buy("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton", "Payment");
			Assert.Equal("An unknown error occurred. [1]", Box("EmptyMessageBox"));
			Assert.Equal(10, Global.Player.Crystal);
			Assert.Equal("10", Text("CommonBottomMenuPrefab/CristalLabel"));
		}

		[Fact]
		public void ACrystalBuyPastTheCapAsksForNoPayment()
		{
			SignIn();
			OpenPayment("CrystalShopButton");
			// Adding 10 crystals to 9995 would give 10005, past the 9999 cap, so the cap message
			// comes before any billing call.
			Global.Player.Crystal = 9995;
			GoogleBillingPlugin.SetPurchaseResultForTest(true, "signed");
			Click("CommonBottomMenuPrefab/PaymentMenu/OfferBuyButton");
			Assert.Equal("You can hold at most 9999 crystals.", Box("MBMessageBox"));
			Click("CommonPanel/CommonMessageBox/MBMessageBox/OkButton");
			Player.Run(0.5f);
			// GetKey may be null when no wait is held, so it is coalesced to an empty string for
			// the comparison.
			Assert.Equal("", WaitNetworkMgr.Ins.GetKey() ?? "");
			Assert.Equal(9995, Global.Player.Crystal);
		}

		[Fact]
		public void AGoldBuyWithoutEnoughCrystalsOffersTheCrystalShop()
		{
			SignIn();
			OpenPayment("CoreShopButton");
			Click("CommonBottomMenuPrefab/PaymentMenu/OfferPage/Offer2");	// 60000 gold for 55 crystals
			Click("CommonBottomMenuPrefab/PaymentMenu/OfferBuyButton");
			// The second offer needs 55 crystals against the 10 held; the test waits until the
			// refusal text appears.
			Answered(() => Box("MBMessageBox") != "");
			Assert.Equal("Not enough crystals. Go to the crystal shop?", Box("MBMessageBox"));
			Assert.Equal(5000, Global.Player.Core);
			Assert.Equal(10, Global.Player.Crystal);
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Assert.Equal("Crystal Shop", Text("CommonBottomMenuPrefab/PaymentMenu/TopGrid/CrystalTab/title"));
			Assert.Equal("1,100", Text("CommonBottomMenuPrefab/PaymentMenu/OfferPage/Offer1/PriceLabel"));
		}
	}
}
