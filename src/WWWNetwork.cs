/*
 * Network calls written as coroutines, each sending one WWW request and waiting for it. On a
 * transport error they stop without calling the callback. Otherwise they pass the response text,
 * after Regex.Unescape, to the callback. The coupon calls post a form with the package name, user
 * id and coupon number. GetJsonField reads one field from the first element of a response's "Item"
 * array. Callers must run these methods through StartCoroutine.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;

public class WWWNetwork : MonoSingleton<WWWNetwork> {
	private string ServerURL = "http://billing.example/";
	
	private string CouponServerURL = "http://coupon.example/";
	
	public static bool networkFlag = true;
	
	public delegate void PacketCallBack (string packet);
	public delegate void CheckNicknameCallBack (string packet, string nickname);
	public delegate void ServerTimeCallBack (string packet);
	public delegate void CALLBACK (string packet, string stageType, int stageNo, int totalCount);

	public enum MSGCODE {
		successed = 10000,				// 성공
		exception_api = 20000,			// api에서 처리중 exception 발생
		disconnect_db = 30001,			// DataBase에 접속할 수 없음.
		overlap_nickname = 10001,		// 닉네임이 중복됨.
		non_user = 10002,				// 유저가 없음.
		overlap_udid = 10003,			// 디바이스ID가 중복됨.
		non_user_no = 10004,			// 이미 계정을 가지고 있음.
		non_rank_plan = 10005,			// 등록된 스테이지가 없음.
		non_rank_data = 10006			// 등록된 랭킹정보가 없음.
	}
	public int MsgCode;
	public string Msg;
	
	public IEnumerator getServerTime (ServerTimeCallBack callback) {

		WWW www;

			www = new WWW (ServerURL + "GetServerTimer");
			yield return www;
			// On error the callback is never invoked, so the caller gets no notice of the failure.
			if (www.error != null) {
				yield break;
			}

			string resultJsonStr = Regex.Unescape(www.text);
			callback (resultJsonStr);
	}
	
	public IEnumerator getCouponUser (PacketCallBack callback) {
		WWW www;
		
		FenrivikBilling b21 = FenrivikBilling.Instance;
		WWWForm form = new WWWForm();
		form.AddField("packageNm", b21.PackageName);
		// AddField appends rather than replaces, so this form carries packageNm twice: first the
		// billing package name, then the fixed value.
		form.AddField("packageNm", "com.example.app.jp");
		
			www = new WWW (CouponServerURL + "becomeCoupon/init/excuteGenerateUser.ctv", form);
			yield return www;
			if (www.error != null) {
				yield break;
			}
			
			string resultJsonStr = Regex.Unescape(www.text);
			callback (resultJsonStr);
	}
	
	public IEnumerator getCheckCoupon (PacketCallBack callback, string userId, string couponStr) {
		WWW www;
		
		FenrivikBilling b21 = FenrivikBilling.Instance;
		WWWForm form = new WWWForm();
		form.AddField("packageNm", b21.PackageName);
		form.AddField("userId", userId);
		form.AddField("couponNum", couponStr);
		
			www = new WWW (CouponServerURL + "becomeCoupon/couponUs/excuteChkCoupon.ctv", form);
			yield return www;
			if (www.error != null) {
				yield break;
			}
			
			string resultJsonStr = Regex.Unescape(www.text);
			callback (resultJsonStr);
	}
	
	public IEnumerator getCouponUse (PacketCallBack callback, string userId, string couponStr) {
		WWW www;
		
		FenrivikBilling b21 = FenrivikBilling.Instance;
		WWWForm form = new WWWForm();
		form.AddField("packageNm", b21.PackageName);
		form.AddField("userId", userId);
		form.AddField("couponNum", couponStr);
		// This form adds certFlag "Y"; apart from that it matches the check and confirm requests.
		form.AddField("certFlag", "Y");
		
			www = new WWW (CouponServerURL + "becomeCoupon/couponUs/excuteUseCoupon.ctv", form);
			yield return www;
			if (www.error != null) {
				yield break;
			}
			
			string resultJsonStr = Regex.Unescape(www.text);
			callback (resultJsonStr);
	}
	
	public IEnumerator getCouponConf (PacketCallBack callback, string userId, string couponStr) {
		WWW www;
		
		FenrivikBilling b21 = FenrivikBilling.Instance;
		WWWForm form = new WWWForm();
		form.AddField("packageNm", b21.PackageName);
		form.AddField("userId", userId);
		form.AddField("couponNum", couponStr);
		
			www = new WWW (CouponServerURL + "becomeCoupon/couponUs/excuteUseCouponConf.ctv", form);
			yield return www;
			if (www.error != null) {
				yield break;
			}
			
			string resultJsonStr = Regex.Unescape(www.text);
			callback (resultJsonStr);
	}
	
	/// <summary>
	/// Returns an empty string when json or its "Item" entry is null. Returns "0" when the field is
	/// missing or empty. Otherwise it returns the field's string value, so {"Item":[{"gold":"5"}]}
	/// with field "gold" gives "5".
	/// </summary>
	public string GetJsonField (JSONObject json, string field) {
		string returnValue = string.Empty;
		
		if (json == null || json["Item"] == null) {
			Debug.LogError("Faild Format Json:" + field);
			return string.Empty;
		}
	
		// Only the first element of the "Item" array is read; any later elements are ignored.
		JSONObject itemJson = json["Item"][0];
		if (itemJson != null) {
			JSONObject fieldJson = itemJson.GetField(field);
			if (fieldJson != null) {
				returnValue = fieldJson.str;	
			}
		}
		
		// A missing field and a field holding "0" give the same result, while the early return
		// above yields "" instead.
		if (string.IsNullOrEmpty(returnValue)) {
			returnValue = "0";
		}
		return returnValue;
	}
}
