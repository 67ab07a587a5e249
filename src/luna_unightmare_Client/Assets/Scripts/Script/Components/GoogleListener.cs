/*
 * Receives the string callbacks of the native billing plugin and turns finished purchases into
 * payment requests for the game server. Awake starts the plugin, and init_success then turns on
 * logging and queries the inventory. During the query, pending purchases, their signatures and SKU
 * infos pile up in lists until query_inventory_success replays each pending purchase through
 * purchase_send. For a new purchase, the signature callback stores its value and purchase_success
 * sends it with the JSON. The failure callbacks store a code and a message that the matching
 * *_failed callback then logs.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;

public class GoogleListener : MonoBehaviour {

	private bool available = false;
	private int price = 0;
	private string buy_message = "";
	private int price_consume = 0;
	private string buy_consume = "";
	private string bill_signature = "";

	/// <summary>
	/// Paired by position with signature_list: query_inventory_success reads signature_list[cnt]
	/// for the cnt-th purchase, so each purchase info must arrive together with its signature.
	/// </summary>
	private List<string> pre_purchase_list = new List<string> ();
	private List<string> sku_list = new List<string> ();
	private List<string> signature_list = new List<string>();

	void Awake () {
		Google_Billing.Init ();
	}

	/*
		init
	*/
	public void init_success (string success) {
		available = ((success == "TURE") ? true : false);
		Debug.Log ("init_success : " + success.ToString ());

		Google_Billing.enable_logging (true);
		Google_Billing.queryInventory ();
	}

	/*
		query_inventory
	*/
	public void query_inventory_failed () {
		Debug.Log ("query_inventory_failed");
	}
	public void query_purchase_info (string json) {
		pre_purchase_list.Add (json);
	}
	public void query_purchase_signature (string sign) {
		signature_list.Add (sign);
	}
	public void query_sku_info (string json) {
		sku_list.Add (json);
	}
	public void query_inventory_success (string msg) {
		Debug.Log ("query_inventory_success");
		if (pre_purchase_list.Count != 0) {
			int cnt = 0;
			foreach (string purchase in pre_purchase_list) {
				Debug.Log ("exist pre-purchase info");
				Debug.Log (purchase);
				Debug.Log (signature_list[cnt]);
				purchase_send(purchase, signature_list[cnt]);
				cnt++;
			}
		}

		foreach (string sku in sku_list) {
			Debug.Log ("sku = " + sku);
		}
	}

	/*
		purchase_product
	*/
	public void purchase_failed_respone (string respon) {
		// int.Parse throws on non-numeric text; the parsed code is only logged later by
		// purchase_failed.
		price = int.Parse (respon);
	}
	public void purchase_failed_message (string msg) {
		buy_message = msg;
	}

	public void purchase_failed (string msg) {
		Debug.Log ("purchase_fail respone : " + price.ToString ());
		Debug.Log ("purchase_fail message : " + buy_message);

		WaitNetworkMgr.Ins.Hide ("Payment");
	}

	/// <summary>
	/// purchase_success reads this stored value, so this callback has to arrive before it;
	/// otherwise the previous signature or the empty initial one is sent.
	/// </summary>
	public void purchase_success_signature (string signature) {
		bill_signature = signature;
	}

	public void purchase_success (string json) {
		Debug.Log ("purchase success!!");

		Debug.Log (json);
		Debug.Log (bill_signature);

		purchase_send (json, bill_signature);
	}

	private void purchase_send(string json, string signature) {
		Debug.Log ("purchase send");
		Debug.Log ("json : " + json);
		Debug.Log ("signature : " + signature);

		// The purchase JSON is parsed only to read productId, which GetBuyIndex maps to a
		// billing-table ID; if no row matches, the request carries index 0.
		JsonData j_json = JsonMapper.ToObject (json);
		int index = 0;
		if (j_json != null) {
			string productID = j_json ["productId"].ToString ();
			index = GetBuyIndex (productID);
		}
		string email = KakaoByAndroid.Get.GetAccountEmail ();

		REQ_PAYMENT req_pay = new REQ_PAYMENT ();
		req_pay.userid = Global.Player.UserID;							// 유저 아이디
		req_pay.accesstoken = Global.Account.AccessToken;				// 엑세스 토큰
		req_pay.store_item_id = index.ToString ();					// 구매 인덱스
		req_pay.client_ver = Global.Client.ClientVersion;						// 게임 버전
		req_pay.email = email;										// 이메일 (구글계정의 이메일)
		req_pay.signature = Global.Util.StringToHex(signature);		// signature 확인 값
		req_pay.signdata = json;									// 원본 json
		QUseNetworkHelper.Get.SendPayMent (req_pay);
	}


	/*
		consume_product
	*/
	public void consume_success(string json) {
		Debug.Log ("consume success!!");
	}
	public void consume_failed_respone (string respone) {
		price_consume = int.Parse (respone);
	}
	public void consume_failed_message (string msg) {
		buy_consume = msg;
	}
	public void consume_failed(string msg) {
		Debug.Log ("consume_fail respone : " + price_consume.ToString());
		Debug.Log ("consume_fail message : " + buy_consume);
	}

	/// <summary>
	/// Does a linear scan of the in-app billing table and returns the ID of the first row whose
	/// ProductID matches; returns 0 when none does.
	/// </summary>
	private int GetBuyIndex(string productID) {
		DataTableType dataTable = GaldeVioDataMgr.Get.GetDataTable (GAME_DATA_TYPE.eInAppBilling);
		foreach (QDataBilling billData in dataTable.Values) {
			if (billData.ProductID == productID) {
				return billData.ID;
			}
		}
		return 0;
	}
}
