// The sign-in scenes: login (service check, terms, the sign-in and guest buttons, message box,
// loading view, the notices shown once signed in, which end in the lobby) and loading.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLogin()
		{
			Add<SystemSetting>(Root("SystemSetting"));
			Add<QKakaoDummyMgr>(Root("QKakaoDummyMgr"));
			QuitDialog();

			var panel = Root("Panel");
			panel.tag = "CommonPanel";
			var messageBox = MessageBox(panel);

			var terms = Child(panel, "TermsAndConditionsPanel", false);
			Child<UICheckbox>(terms, "Checkbox0");
			Child<UICheckbox>(terms, "Checkbox1");
			Add<TermsAndConditionsPanel>(terms);

			var login = Child(panel, "LoginButton");
			login.AddComponent<BoxCollider>();
			login.AddComponent<UIButton>();
			var sender = login.AddComponent<LoginSendEventHandler>();
			sender.pnlGuestPanel = Child(login, "pnlGuestPanel");
			Child<UILabel>(sender.pnlGuestPanel, "UILabel");
			Fill(sender, 1);

			var guest = Child(panel, "GuestButton");
			guest.AddComponent<BoxCollider>();
			guest.AddComponent<GuestLoginEventHandler>()._messageBox = messageBox;
			Child<LoginGuestText>(guest, "Label").gameObject.AddComponent<UILabel>();

			LoadingView(panel);

			Add<ServiceCheck>(Child(panel, "ServiceCheck"));

			// the notices shown once signed in; the last of them loads the lobby
			LobbyNotices(panel);
			var notices = Child(panel, "NoticeHelper").AddComponent<NoticeHelper>();
			notices.goNoticePopup = panel.transform.Find("NoticePopup").gameObject;
			notices.goTermsAndConditionsPanelPopup = terms;
			Fill(notices, 0);
			notices.goNoticePopup.transform.Find("CloseButton").GetComponent<NoticePopupCloser>().goNoticeHelper = notices.gameObject;	// closed, the next notice or the lobby
			var webNotices = Child(panel, "WebNoticeHelper").AddComponent<WebNoticeHelper>();
			var webPopup = Child(panel, "WebNoticePopup").AddComponent<WebNoticePopup>();
			var web = Child(panel, "WebNotification").AddComponent<WebNotification>();
			web.noticeHelper = webNotices;
			webPopup.goWebNotification = web.gameObject;
			webPopup.goWebNoticeHelper = webNotices.gameObject;
			webNotices.goWebNoticePopup = webPopup.gameObject;
			webNotices.goNoticeHelper = notices.gameObject;
			var network = Root("UseNetworkHelper").AddComponent<QUseNetworkHelper>();
			network.CommonMessage = messageBox.gameObject;
			network.CommonNotice = notices.gameObject;
			network.CommonWebNotice = webNotices.gameObject;
		}

		/// <summary>The loading view ("UILoadingView"): its three pictures and the tip, shown while a scene loads.</summary>
		static UILoadingView LoadingView(GameObject parent)
		{
			var loading = Child(parent, "UILoadingView");
			loading.AddComponent<BoxCollider>();
			var view = loading.AddComponent<UILoadingView>();
			view.m_LoadingPopSpriteArray = new[] { Child<UISprite>(loading, "Ver0"), Child<UISprite>(loading, "Ver1"), Child<UISprite>(loading, "Ver2") };
			Fill(view, 1);
			return view;
		}

		/// <summary>The loading scene shows its logo and goes back to the login (scene 1), as the logo does.</summary>
		static void BuildLoading()
		{
			Add<LogoFadeOut>(Root("Loading"));
		}
	}
}
