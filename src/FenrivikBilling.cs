/*
 * Runs Google Play in-app billing through the Prime31 GoogleIAB plug-in, with a billing server
 * that supplies the product catalogue and verifies each receipt before gold is granted. Start
 * initializes the plug-in; once billing is reported as supported, the catalogue is downloaded,
 * InAppProducts and productList are filled, and the store inventory is queried. Each owned
 * purchase found by that query is posted to the server. A success reply raises
 * purchaseSucceedEvent, whose handler adds gold and runs per-product extras, and then the purchase
 * is consumed. A new purchase does not grant directly: its success handler queries the inventory
 * again, so it takes the same verified path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class FenrivikBilling :MonoBehaviour
{
	/// <summary>
	/// 패키지 이름을 가져옴
	/// </summary>
	public string PackageName
	{
		// Returns the Android package name, which ProductList posts to the server as packageName.
		get{return AOS_PackageName;}
	}

	// ============================================================================

	//In-App 구매 결과
	public enum MSGCODE
	{
		/// <summary>
		/// The server's msgcode is compared only against this value; any other code stops
		/// processing, including the "0" that GetJsonField substitutes for a missing field.
		/// </summary>
		successed				= 10000,
		exception_api			= 20000,
		disconnect_db			= 30001,
		overlap_nickname		= 10001,
		non_user				= 10002,
		overlap_udid			= 10003,
		non_user_no				= 10004,
		non_rank_plan			= 10005,
		non_rank_data			= 10006,
	}

	/// <summary>
	/// Values run from 0 to 5 in declaration order, and MAXCOUNT equals 6, the number of entries
	/// before it.
	/// </summary>
	public enum eInApp
	{
		gold_10000 = 0,
		gold_30000,
		gold_50000,
		gold_110000,
		package_1,
		package_2,
		MAXCOUNT
	}

	// ============================================================================
	
	public delegate void ProductCallBack(string packet);
	/// <summary>
	/// Receives the unescaped server reply along with the product id and receipt JSON, so the
	/// handler can resend the same receipt on a retry.
	/// </summary>
	public delegate void PacketCallBack(string packet, string productId, string jsonstring);
	public delegate void CALLBACK(string packet, string stageType, int stageNo, int totalCount);
	
	/// <summary>
	/// Hold the msgcode and msg of the latest server reply; the product-list callback and the
	/// verification callback both overwrite them.
	/// </summary>
	private int MsgCode;
	private string Msg;
	// ============================================================================

	// ============================================================================
	
	#region singleton
	protected static FenrivikBilling s_instance = null;
	/// <summary>
	/// These events are static, so handlers attached in OnEnable must be removed in OnDisable, or a
	/// disabled instance would still be called.
	/// </summary>
	public static event System.Action<string> purchaseSucceedEvent;
	public static event System.Action Action_GoldPackGetSucceed;
	public static event System.Action Action_UniformPackGetSucceed;

	/// <summary>
	/// FenrivikBilling인스턴스를 가져옴
	/// </summary>
	public static FenrivikBilling Instance
	{ 
		get{return s_instance;}
	}

	protected void Awake()
	{
		// A second copy destroys its own GameObject and returns before touching s_instance, which
		// leaves the first copy in place.
		if( s_instance != null && Instance != this )
		{
			GameObject.Destroy(this.gameObject);
			return;
		}

		
		// s_instance is filled by a scene search rather than from this; if the search finds
		// nothing, the error is logged and Instance stays null.
		s_instance = (FenrivikBilling)FindObjectOfType(typeof(FenrivikBilling));
		if (s_instance == null)
		{
			Debug.LogError( "an instance of " + typeof(FenrivikBilling) + "is need in the scene, but ther is none." );
		}
	}
	#endregion

	// ============================================================================
	
	public static List<Product> productList = new List<Product>();
	public string AOS_PackageName = null;
	public string IOS_PackageName = null;
	/// <summary>
	/// License key handed to GoogleIAB.init when Start runs.
	/// </summary>
	string BillingKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	/// <summary>
	/// Endpoint names such as ProductList are appended directly to this base, so it must end with a
	/// slash.
	/// </summary>
	public static string BillingServerURL = "http://billingjp.example/";
    
	/// <summary>
	/// Product ids in the order the server listed them; InappPurchaseProduct indices and the
	/// special cases for positions 3, 4 and 5 in customPurchaseSucceedEvent all follow this order.
	/// </summary>
	public static string[] InAppProducts;
	/// <summary>
	/// Counts resends of a rejected receipt; it is reset to 0 before each inventory purchase is
	/// sent and capped at 3 by PurchaseCallback.
	/// </summary>
	int retryCount_OriginalJson = 0;
	/// <summary>
	/// Counts consume attempts for priceId; PurchaseCallback sets it to 1, and
	/// consumePurchaseFailedEvent retries while it is 3 or less.
	/// </summary>
	int retryCount = 0;
	// ============================================================================
	
	/// <summary>
	/// 응답 JSON의 필드 값을 가져옴
	/// </summary>
	public string GetJsonField(JSONObject json, string field)
	{
		string result = string.Empty;

		// A missing reply or a missing Item array yields an empty string, not "0".
		if(json == null || json["Item"] == null)
		{
			Debug.LogError("Faild Format Json:" + field);
			return string.Empty;
		}
		
		// Only the first element of Item is read.
		JSONObject item = json["Item"][0];
		if(item != null)
		{
			JSONObject jsonField = item.GetField(field);
			if(jsonField != null)
			{
				result = jsonField.str;
			}
		}
		
		// A missing or empty field becomes "0", so int.Parse of msgcode gives 0 and the success
		// check fails.
		if(string.IsNullOrEmpty(result))
		{
			result = "0";
		}

		return result; 
	}

	void Start () 
	{
		if(Debug.isDebugBuild)
		{
		}

		AndroidPurchaseInit();
		
	}
    

    // ============================================================================

    public void InappPurchaseProduct(int cashItem)
    {
        // cashItem indexes InAppProducts, so the catalogue must be loaded first; nothing is
        // granted here, only after server verification.
        Prime31.GoogleIAB.purchaseProduct(InAppProducts[cashItem], "payload that gets stored and returned");
	}

	public void AndroidPurchaseInit()
    {
        // The outcome arrives through billingSupportedEvent or billingNotSupportedEvent, which are
        // subscribed in OnEnable.
        GoogleIAB.init( BillingKey );
	}
	
	// ============================================================================
	
	void OnEnable()
	{
		//구글
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		//사용자 이벤트
		purchaseSucceedEvent += customPurchaseSucceedEvent;
		Action_GoldPackGetSucceed += GoldPackGetSuceed;
		Action_UniformPackGetSucceed += UniformPackGetSucceed;

	}

	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;

		purchaseSucceedEvent -= customPurchaseSucceedEvent;
		Action_GoldPackGetSucceed -= GoldPackGetSuceed;
		Action_UniformPackGetSucceed -= UniformPackGetSucceed;
	}
	public void CallAction() {
		
		// Invoked without a null check; OnEnable adds UniformPackGetSucceed, so the event has a
		// subscriber while this component is enabled.
		Action_UniformPackGetSucceed ();
	}
	public void CallGoldAction() {
		
		Action_GoldPackGetSucceed ();
	}
	void GoldPackGetSuceed()
	{

	}

	void UniformPackGetSucceed()
	{
	}
	/// <summary>
	/// Finds the verified product in productList, adds its gold, reports the buy to
	/// FenrivikOfferwall, refreshes the title gold display and runs the extra for three catalogue
	/// positions.
	/// </summary>
	void customPurchaseSucceedEvent(string productId)
	{
		foreach (Product product in productList)
		{
			if (product.product_id.Equals(productId))
			{
				int gold = 0;
				// The bonus is added only when it is positive: product_give_cash 10000 with
				// product_bonus 2000 gives 12000, while a bonus of 0 gives 10000.
				if (product.product_bonus > 0)
				{
					gold = product.product_give_cash + product.product_bonus;
				}
				else {
					gold = product.product_give_cash;

				}

				FenrivikOfferwall.Instance.sendBuy(product.product_id);
				MonoSingleton<PlayerPrefsManager>.Instance.setPrefsGold(gold);
				MonoSingleton<StartMain> .Instance.titleView.viewGoldUI();
				// Extras are chosen by position in InAppProducts: index 3 turns on ad-free, index
				// 4 raises the uniform pack event, and index 5 raises the gold pack event.
				if (string.Equals(product.product_id,InAppProducts[3]))
				{
					BecomeAdPlugin.Instance.setAdFree();
				}
				else if (string.Equals(product.product_id, InAppProducts[4]))
				{
					Action_UniformPackGetSucceed();
				}
				else if (string.Equals(product.product_id, InAppProducts[5]))
				{
					Action_GoldPackGetSucceed();
				}
				// Stops at the first matching product, so repeated entries in productList grant
				// only once.
				break;
			}
		}
	}
	// ============================================================================
	// Event Handlers

	//구글 이벤트
	void billingSupportedEvent()
	{
		Debug.Log("[GoogleIAB] billingSupportedEvent");


		
		Debug.Log("[GoogleIAB:영수증요청] Init");

		// The catalogue is fetched only after billing is known to be supported; its callback then
		// queries the inventory.
		StartCoroutine (ProductList (ProductListCallBack));
	}
	
	void billingNotSupportedEvent(string error)
	{
		Debug.LogError("[GoogleIAB] billingSupportedEvent:" + error);
	}
	
	void queryInventorySucceededEvent (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{

		Debug.Log(string.Format( "[GoogleIAB:영수증 확인성공] queryInventorySucceededEvent. 지급받을 아이템 갯수: {0}", purchases.Count ));
		Utils.logObject(purchases);
		foreach (GooglePurchase purchase in purchases)
		{
			Debug.Log("[GoogleIAB:아이템 지급요청] queryInventorySucceededEvent:" + purchase.productId);
			// The resend counter is one field for all purchases, and it is reset here before each
			// purchase's verification starts.
			retryCount_OriginalJson = 0;
			StartCoroutine(PurchaseVerification(purchase.originalJson, purchase.productId, PurchaseCallback));
		}
	}

	void queryInventoryFailedEvent(string error)
	{
		Debug.LogError(string.Format( "[GoogleIAB:영수증 확인실패] queryInventoryFailedEvent" ));
		Debug.Log(error);
	}

	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		Debug.Log( "[[GoogleIAB:결재중입니다] purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log( "[GoogleIAB:결재성공] purchaseSucceededEvent" );

		Debug.Log("[GoogleIAB:영수증요청] purchaseSucceededEvent");

		// The grant is deferred: this query leads to queryInventorySucceededEvent, which verifies
		// the receipt with the server.
		GoogleIAB.queryInventory(InAppProducts);
	}


	void purchaseFailedEvent(string error, int response)
	{
		Debug.LogError("[GoogleIAB:결재실패] purchaseFailedEvent");
		Debug.Log("error : " + error + " / response : " + response);
		// Only a localized notice is shown; nothing is granted or retried.
		MonoSingleton<Popup>.Instance.OpenPopUP("Notice", Localization.Get( "BILLING_FAIL" ), null, null, false);
	}
	
	void consumePurchaseFailedEvent(string error)
	{
		Debug.LogError("[GoogleIAB:아이템을 지급받지 못했습니다] consumePurchaseFailedEvent:" + error);
		
		// Once PurchaseCallback sets retryCount to 1, failures raise it to 2, 3 and 4, with a new
		// consume each time, and the fourth failure returns, so there are at most three retries.
		if(retryCount > 3)
		{
			return;
		}

		retryCount++;

		// Retries priceId, the product last consumed by PurchaseCallback, not an id taken from the
		// error.
		GoogleIAB.consumeProduct(priceId);
	}
	
	
	// ============================================================================
	
	/// <summary>
	/// G 상품 정보를 가져온다
	/// </summary>
	public IEnumerator ProductList(ProductCallBack callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("packageName", PackageName);
		WWW www = new WWW(BillingServerURL + "ProductList", form);
		
		yield return www;
		// On a network error the callback never runs, so InAppProducts is left as it was and no
		// inventory query follows.
		if (www.error != null)
		{
			Debug.Log("ProductList :: ProductList Error : " + www.error);
			Debug.LogError("ProductList :: 인터넷에 연결할 수 없습니다.\n인터넷상태가 원활한 곳에서 다시 시도해주십시오.");
			
			yield break;
		}
		
		// Escape sequences in the reply are turned back into characters before the callback parses
		// it as JSON.
		string userpacket = System.Text.RegularExpressions.Regex.Unescape(www.text);
		callback(userpacket);
	}
	
	/// <summary>
	/// The product most recently consumed after a grant; consumePurchaseFailedEvent retries it.
	/// </summary>
	private string priceId = string.Empty;
	void ProductListCallBack(string packet)
	{
		JSONObject json = new JSONObject(packet, -2, false, false);
		
		if(json == null)
		{
			Debug.LogError("Failed Result:" + packet);
			return;
		}
		
		JSONObject item = json["Item"][0];
		
		MsgCode = int.Parse(GetJsonField(json, "msgcode"));
		Msg = GetJsonField(json, "msg");
		
		// Any code other than successed returns with InAppProducts and productList unchanged.
		if(MsgCode != (int)MSGCODE.successed)
		{
			return;
		}

		JSONObject ProductList = item["productlist"];

		// InAppProducts is replaced by a new array on each call, while productList is only
		// appended to.
		InAppProducts = new string[ProductList.Count];
		Debug.Log(ProductList);
		for(int i=0 ; i < ProductList.Count ; i++)
		{
			InAppProducts[i] = ProductList[i].GetField ("product_id").str;
			Product product = new Product();

			// Numeric fields are read as JSON numbers and cast to int, which drops any fraction.
			product.product_idx = (int)ProductList[i].GetField("product_idx").n;
			product.product_id = ProductList[i].GetField("product_id").str;
			product.product_cost = (int)ProductList[i].GetField("product_cost").n;
			product.product_give_cash = (int)ProductList[i].GetField("product_give_cash").n;
			product.product_bonus = (int)ProductList[i].GetField("product_bonus").n;
			productList.Add(product);
		}

		// Querying with the new ids picks up purchases the user already owns, which then go
		// through verification.
		GoogleIAB.queryInventory (InAppProducts);
	}
	


    /// <summary>
    /// 결재정보 위변조 확인 & 아이템 지급
    /// </summary>
    public IEnumerator PurchaseVerification(string jsonstring, string productId, PacketCallBack callback)
    {
        string udid = "";
        string user_id = "";
        WWWForm form = new WWWForm();

        string couponUserNo = "";
        if (couponUserNo.Equals(""))
        {
            udid = "NULL_ADID_ANDROID_USER";
        }
        else
        {
            udid = couponUserNo;
        }

        // The raw receipt JSON is posted together with the user fields and the fixed serverType
        // and os values.
        form.AddField("json", jsonstring);
        form.AddField("user_id", user_id);
        form.AddField("udid", udid);
        form.AddField("serverType", "0");
        form.AddField("os", "1");

        WWW www = new WWW(BillingServerURL + "PurchaseVerification", form);

        yield return www;
        // On a network error the callback is skipped, so the purchase is neither granted nor
        // consumed in this pass.
        if (www.error != null)
        {
            Debug.Log("ProductListCallBack :: PurchaseVerification Error : " + www.error);
            Debug.LogError("ProductListCallBack :: 인터넷에 연결할 수 없습니다.\n인터넷상태가 원활한 곳에서 다시 시도해주십시오.");
            yield break;
        }

        string userpacket = System.Text.RegularExpressions.Regex.Unescape(www.text);


        // The receipt and product id are passed through so that PurchaseCallback can resend the
        // same request.
        callback(userpacket, productId, jsonstring);
    }

    private void PurchaseCallback(string packet, string productId, string originalJson)
    {
        JSONObject json = new JSONObject(packet, -2, false, false);

        if (json == null)
        {
            Debug.LogError("Failed Result:" + packet);
            return;
        }


        MsgCode = int.Parse(GetJsonField(json, "msgcode"));
        Msg = GetJsonField(json, "msg");

        // The grant comes before the consume: purchaseSucceedEvent runs
        // customPurchaseSucceedEvent, and then the product is consumed so it can be bought again.
        if (MsgCode == (int)MSGCODE.successed)
        {
            if (purchaseSucceedEvent != null)
            {
                Debug.LogError("purchaseSucceedEvent");
                purchaseSucceedEvent(productId);
            }

            priceId = productId;
            // Consume retries for this product start counting from 1.
            retryCount = 1;
            GoogleIAB.consumeProduct(productId);
        }
        else if (retryCount_OriginalJson < 3)
        {
            // A non-success reply resends the same receipt while the counter is below 3, which
            // allows three resends; after that the purchase is left unconsumed.
            StartCoroutine(PurchaseVerification(originalJson, productId, PurchaseCallback));
            ++retryCount_OriginalJson;
        }

    }


}
