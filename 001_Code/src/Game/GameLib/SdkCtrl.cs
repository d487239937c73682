/*
 * Wraps the Android bridge and ShareSDK behind one controller for device ids, WeChat login and
 * payment. The constructor copies GameConfig.shareSDK and GameConfig.qpaysdk and registers three
 * GameEventManager listeners, so both must already be set when it runs. Each device-id request
 * stores its caller's callback in a field and asks QPaySDK, and the matching event handler later
 * passes the answer on as a string. WeChat login goes through ShareSDK authorization and ends,
 * like the simulated login, by dispatching WECHAT_LOGIN_API_CALLBACK with a WeChatUserInfoVo;
 * payments are forwarded straight to QPaySDK.
 */
using System;
using System.Collections;
using cn.sharesdk.unity3d;
using Code.Game.Lib;
using Game.GameCore;
using UnityEngine;

namespace Game.GameLib
{
public class SdkCtrl : BaseMainClass<SdkCtrl>
{
	//------------------------------微信登陆-------------------------------
	public class WeChatUserInfoVo
	{
		public int expiresIn;
		public string userID;
		public string unionID;
		public long expiresTime;
		public string userName;
		public string openID;
		public string userIcon;
		public string token;
		public bool isVisual;
		public bool isLoginSucc;
		public string device_id;
		public string channel;
		public string packet_name;
		public long invote_uid;
		public string device_type;
	}

	/// <summary>
	/// Each field holds only the latest caller's callback; a second request before the answer
	/// arrives replaces it, and the answer goes to the newer caller.
	/// </summary>
	protected System.Action<string> CALLBACK_androidImeiCheck;
	protected System.Action<string> CALLBACK_androidOaid;
	protected System.Action<string> CALLBACK_androidImei;

    private ShareSDK shareSDK;

    private QPaySDK qpaySDK;

    public WeChatUserInfoVo wechatUserInfoVO;

    public void makeVisualDataLogin(string platform_uid)
    {
        // Builds a vo without ShareSDK: the id fills unionID, userName and openID, isVisual marks
        // it as simulated, token and icon stay null and both expiry values stay 0;
        // wechatUserInfoVO is not updated.
        WeChatUserInfoVo vo = new WeChatUserInfoVo();
        vo.unionID = platform_uid;
        vo.userName = platform_uid;
        vo.openID = platform_uid;
        vo.isLoginSucc = true;
        vo.isVisual = true;
        GameEventManager.DispatchEvent("WECHAT_LOGIN_API_CALLBACK", vo);
    }

    public SdkCtrl()
    {
        shareSDK = GameConfig.shareSDK;
        qpaySDK = GameConfig.qpaysdk;
        // The listeners are bound to this instance and are not removed here;
        // GameEventManager.clearAllEvent would drop them, after which the handlers below never
        // fire.
        initEvent();
    }

	void initEvent()
	{
        GameEventManager.AddEventListener("GAME_SYSTEM_TRIGGER_IMEI_CHECKBACK", GAME_SYSTEM_TRIGGER_IMEI_CHECKBACK);
        GameEventManager.AddEventListener("GAME_SYSTEM_TRIGGER_IMEI_RESULT", GAME_SYSTEM_TRIGGER_IMEI_RESULT);
        GameEventManager.AddEventListener("GAME_SYSTEM_TRIGGER_OAID_RESULT", GAME_SYSTEM_TRIGGER_OAID_RESULT);
    }

	void GAME_SYSTEM_TRIGGER_IMEI_CHECKBACK(object obj)
	{
		// Unboxes the bool sent by QPaySDK.callbackAllowImei and turns it back into "1" or "0"; a
		// device answer of "yes", for example, becomes false and reaches the caller as "0".
		var result = (bool)obj;
		CALLBACK_androidImeiCheck(result ? "1" : "0");
    }
	void GAME_SYSTEM_TRIGGER_IMEI_RESULT(object obj)
	{
		// A non-string payload becomes null through as; a failed read arrives as the empty string.
		var result = obj as string;
        Debug.LogError( "imei============"+ result);
        CALLBACK_androidImei(result);
    }
	void GAME_SYSTEM_TRIGGER_OAID_RESULT(object obj)
	{
		var result = obj as string;
		CALLBACK_androidOaid(result);
    }

	public void androidImeiCheck(System.Action<string> cb)
	{
		CALLBACK_androidImeiCheck = cb;
		qpaySDK.androidCheckImei();
    }
	public void androidOaid(System.Action<string> cb)
	{
		CALLBACK_androidOaid = cb;
		qpaySDK.androidGetOaid();
	}
	public void androidImei(System.Action<string> cb)
    {
        CALLBACK_androidImei = cb;
        // The IMEI read dispatches before returning, so cb has already run when this call ends.
        qpaySDK.androidGetImei();
    }

    //调起微信登陆
    public void wechatLogin()
    {
        // Handlers are reassigned on every login, so results go to this instance; apart from
        // authorization they only log.
        shareSDK.authHandler = new ShareSDK.EventHandler(OnAuthResultHandler);
        shareSDK.shareHandler = new ShareSDK.EventHandler(OnShareResultHandler);
        shareSDK.showUserHandler = new ShareSDK.EventHandler(OnGetUserInfoResultHandler);
        shareSDK.getFriendsHandler = new ShareSDK.EventHandler(OnGetFriendsResultHandler);
        shareSDK.followFriendHandler = new ShareSDK.EventHandler(OnFollowFriendResultHander);
        shareSDK.Authorize(PlatformType.WeChat);
        // The IsAuthorized result is discarded; the login outcome arrives only through
        // OnAuthResultHandler.
        shareSDK.IsAuthorized(PlatformType.WeChat);
        Debug.LogError("wechat login@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }

	/// <summary>
	/// On Fail or Cancel, wechatUserInfoVO is replaced by an empty one whose isLoginSucc is false,
	/// so the event carries a failure. On Success, a missing key or a non-numeric
	/// expiresIn or expiresTime throws before anything is dispatched.
	/// </summary>
	void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		Debug.Log("heihei call succ@@@@@@@@@@@@@@@@@@@@@@@@");
		if (state == ResponseState.Success)
		{
			Debug.Log("************ OnAuthResultHandler successfully ***********");
			Debug.Log("authorize success !Platform :" + type);
			// On success the fields come from GetAuthInfo for WeChat, not from the result table
			// passed in.
			Hashtable t = shareSDK.GetAuthInfo(PlatformType.WeChat);
			wechatUserInfoVO = new WeChatUserInfoVo();
			wechatUserInfoVO.expiresIn = int.Parse(t["expiresIn"].ToString());
			wechatUserInfoVO.userID = t["userID"].ToString();
			wechatUserInfoVO.unionID = t["unionID"].ToString();
			wechatUserInfoVO.expiresTime = long.Parse(t["expiresTime"].ToString());
			wechatUserInfoVO.userName = t["userName"].ToString();
			wechatUserInfoVO.openID = t["openID"].ToString();
			wechatUserInfoVO.userIcon = t["userIcon"].ToString();
			wechatUserInfoVO.token = t["token"].ToString();
			wechatUserInfoVO.isLoginSucc = true;

			Debug.Log("expiresIn===" + wechatUserInfoVO.expiresIn);
			Debug.Log("userID===" + wechatUserInfoVO.userID);
			Debug.Log("unionID===" + wechatUserInfoVO.unionID);
			Debug.Log("expiresTime===" + wechatUserInfoVO.expiresTime);
			Debug.Log("userName===" + wechatUserInfoVO.userName);
			Debug.Log("openID===" + wechatUserInfoVO.openID);
			Debug.Log("userIcon===" + wechatUserInfoVO.userIcon);
			Debug.Log("token===" + (string.IsNullOrEmpty(wechatUserInfoVO.token) ? "" : "******"));
			Debug.Log("isLoginSucc===" + wechatUserInfoVO.isLoginSucc.ToString());
		}
		else if (state == ResponseState.Fail)
		{
			Debug.Log("************ Error !***********");
			Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
			wechatUserInfoVO = new WeChatUserInfoVo();
		}
		else if (state == ResponseState.Cancel)
		{
			Debug.Log("************cancel !***********");
			Debug.Log("************cancel !***********");
			wechatUserInfoVO = new WeChatUserInfoVo();
		}

		Debug.Log("OnAuthResultHandler-------OnAuthResultHandler");
		// Any state other than the three above leaves wechatUserInfoVO as it was, a previous login
		// or null, and that value is dispatched.
		GameEventManager.DispatchEvent("WECHAT_LOGIN_API_CALLBACK", wechatUserInfoVO);
	}

	void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		Debug.Log("OnShareResultHandler--------OnShareResultHandler");
	}

	void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		Debug.Log("OnGetUserInfoResultHandler--------OnGetUserInfoResultHandler");
	}

	void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		Debug.Log("OnGetFriendsResultHandler--------OnGetFriendsResultHandler");
	}

	void OnFollowFriendResultHander(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		Debug.Log("OnFollowFriendResultHander--------OnFollowFriendResultHander");
	}


	//------------------------------微信支付-------------------------------

	public void payAli(string payinfo)
    {
        // QPaySDK's pay callbacks only log, so no payment outcome comes back through this class.
        qpaySDK.aliPay(payinfo);
    }

    public void payWechat(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string packageValue,
                          string sign, string sign2)
    {
        // The eight strings are passed by position to the activity's payWechat, so their order
        // must match what it expects.
        qpaySDK.wechatPay(appId, partnerId, prepayId, nonceStr, timeStamp, packageValue, sign, sign2);
    }

    public void openinstallSdkInit(System.Action cb)
    {
        // Uses GameConfig.qpaysdk as it is at call time rather than the reference captured in the
        // constructor.
        GameConfig.qpaysdk.getOpenInstallData(cb);
    }
}
}
