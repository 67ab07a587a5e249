// The lobby's shop. The store tab ("StorePanelPrefab"): the item list (storage items, each opening its
// three goods in the item info; period items), the list's buy button and the goods' own buy buttons.
// The payment menu under the bottom menu ("PaymentMenu"): the core, crystal and star tabs over one page
// of three offers, its buy button, the coupon and direct-purchase buttons (shown as the server's config
// says) and the direct-purchase browser. The billing listener ("GoogleListener", which the billing
// plug-in answers by name), the UI camera the browser measures its margins with, and the store tab's
// blinking sale mark that stops while the tab is open.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void LobbyShop(GameObject lobby)
		{
			ItemShop(lobby.transform.Find("StorePanelPrefab").gameObject);
			var payment = lobby.transform.Find("CommonBottomMenuPrefab/PaymentMenu").gameObject;
			var browser = Child(lobby, "DirectBillingBrowser", false).AddComponent<DirectBillingBrowser>();
			LobbyWidget<DirectBillingBrowserCloseBtn>(browser.gameObject, "CloseButton");
			PaymentMenu(payment, browser.gameObject);
			lobby.transform.Find("CommonTopMenuPrefab/ControlGrid/02_Store").gameObject.AddComponent<TopStoreEvent>();

			Root("GoogleListener").AddComponent<GoogleListener>();
			var camera = Root("UICamera");
			camera.tag = "UICamera";
			camera.AddComponent<Camera>().orthographic = true;
		}

		/// <summary>The store tab: the item list (one radio group), the item info with its goods, and the list's buy button.</summary>
		static void ItemShop(GameObject store)
		{
			store.AddComponent<StoreControl>();
			LobbyLabel(store, "Title");
			var info = Child(store, "ItemInfo");
			var context = Child(info, "ContextFrame").AddComponent<ItemContext>();
			LobbyLabel(context.gameObject, "ItemName");
			LobbyLabel(context.gameObject, "ItemContext");
			LobbyWidget<UISlicedSprite>(context.gameObject, "ItemHelpImage");
			for (int i = 1; i <= 3; i++)
			{
				var goods = Child(context.gameObject, "Goods" + i).AddComponent<ItemGoods>();
				var sale = Child(goods.gameObject, "EventPanel");
				LobbyLabel(sale, "Label");
				LobbyLabel(sale, "PreCountLabel");
				LobbyLabel(goods.gameObject, "ItemCount");
				LobbyWidget<UISlicedSprite>(goods.gameObject, "ItemIcon");
				var buy = LobbyWidget<ItemGoodsBuy>(goods.gameObject, "BuyButton");
				LobbyLabel(buy.gameObject, "PriceLabel");
				LobbyWidget<UISlicedSprite>(buy.gameObject, "PriceIcon");
			}

			var list = LobbyWidget<UIGrid>(store, "ItemList").gameObject;
			var periodInfo = Child(store, "PeriodInfo");
			foreach (int id in new[] { 101, 102, 103, 105, 106, 107, 111, 112, 114, 116 })
			{
				bool period = GaldeVioDataMgr.Get.FindStoreItemData(id).ReturnType == STORE_RETURN_TYPE.PeriodItem;
				var go = Child(list, "Item" + id);
				go.tag = "UIShopItem";
				var check = go.AddComponent<UICheckbox>();
				check.startsChecked = id == 102;
				check.radioButtonRoot = list.transform;
				var item = go.AddComponent<ItemShopBtn>();
				item.ItemID = id;
				item.UIType = STORE_UITYPE.FUNC_SHOP;
				item.PanelObj = period ? periodInfo : info;
				foreach (var name in new[] { "ItemName", "ItemCountLabel", "TimeLimitLabel" }) LobbyLabel(go, name);
				LobbyWidget<UISlicedSprite>(go, "ItemSprite");
				LobbyWidget<UISprite>(go, "PlusSprite");
				LobbyWidget<UISprite>(go, "TimeBGSprite");
			}
			var buyButton = LobbyWidget<ItemShopBuyBtn>(store, "ItemBuyButton");
			buyButton.PanelObj = list;
			LobbyLabel(buyButton.gameObject, "Label");
		}

		/// <summary>The payment menu: the three shop tabs over one page of offers, its buy button, and the coupon and direct-purchase buttons.</summary>
		static void PaymentMenu(GameObject payment, GameObject browser)
		{
			payment.AddComponent<CouponBrowser>().storePopup = payment;
			payment.transform.Find("CloseButton").gameObject.AddComponent<CouponBrowserCloseBtn>();
			var page = Child(payment, "OfferPage");
			for (int i = 1; i <= 3; i++)
			{
				var go = Child(page, "Offer" + i);
				var check = go.AddComponent<UICheckbox>();
				check.startsChecked = i == 1;
				check.radioButtonRoot = page.transform;
				go.AddComponent<ShopItemInfo>().item_id = i;
				foreach (var name in new[] { "CountLabel", "PriceLabel", "OrginCount", "SaleRateLabel" }) LobbyLabel(go, name);
				LobbyWidget<UISlicedSprite>(go, "PriceSprite");
				LobbyWidget<UISlicedSprite>(go, "ItemsSprite");
				LobbyWidget<UISprite>(go, "CancelLine");
				LobbyWidget<UISprite>(go, "SaleRate");
			}

			var tabs = payment.transform.Find("TopGrid").gameObject;
			var menu = tabs.AddComponent<ShopTopMenuEvent>();
			menu.m_Sale = LobbyWidget<UISprite>(tabs, "SaleSprite").gameObject;
			menu.m_Rate = LobbyLabel(tabs, "SaleRateLabel").gameObject;
			var kinds = new[] { SHOP_KIND.CoreShop, SHOP_KIND.CrystalShop, SHOP_KIND.StarShop };
			var names = new[] { "CoreTab", "CrystalTab", "StarTab" };
			for (int i = 0; i < kinds.Length; i++)
			{
				var kind = kinds[i];
				var go = Child(tabs, names[i]);
				var check = go.AddComponent<UICheckbox>();
				check.startsChecked = kind == SHOP_KIND.CoreShop;
				check.radioButtonRoot = tabs.transform;
				var tab = go.AddComponent<ShopTopMenu>();
				tab.shop_kind = kind;
				tab.m_Page = page;
				LobbyLabel(go, "title");
			}

			var buy = LobbyWidget<ShopItemBuy>(payment, "OfferBuyButton");
			buy.m_Page = page;
			LobbyLabel(buy.gameObject, "Label");
			var coupon = LobbyWidget<CouponBtn>(payment, "CouponButton");
			coupon.storePopup = payment;
			LobbyLabel(coupon.gameObject, "CouponLabel");
			var direct = LobbyWidget<DirectBillingBtn>(payment, "DirectBillButton");
			direct.DirectBillingBrowserAnchor = browser;
			LobbyLabel(direct.gameObject, "DirectLabel");
			LobbyLabel(direct.gameObject, "DiscountLabel");
		}
	}
}
