// Stand-in for the sign-in SDK component the game calls (namespace cn.sharesdk.unity3d, class ShareSDK):
// a small replacement written for this port. It is NOT the real SDK and talks to no service: Authorize
// signs in one fixed stand-in account and answers one second of game time later with Success.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { Unknown = 0, WeChat = 22 }

    public enum ResponseState { Begin, Success, Fail, Cancel }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;
        public EventHandler getFriendsHandler;
        public EventHandler followFriendHandler;

        private int lastReqID;
        private readonly HashSet<PlatformType> authorized = new HashSet<PlatformType>();

        /// <summary>Starts a stand-in sign-in; authHandler gets Success one second of game time later.</summary>
        public int Authorize(PlatformType platform)
        {
            int reqID = ++lastReqID;
            Debug.Log("ShareSDK stand-in: signing in to " + platform + " with a stand-in account (no real service)");
            StartCoroutine(AnswerAuthorize(reqID, platform));
            return reqID;
        }

        private IEnumerator AnswerAuthorize(int reqID, PlatformType platform)
        {
            yield return new WaitForSeconds(1);
            authorized.Add(platform);
            if (authHandler != null) authHandler(reqID, ResponseState.Success, platform, null);
        }

        /// <summary>True once an Authorize for this platform has answered.</summary>
        public bool IsAuthorized(PlatformType platform)
        {
            return authorized.Contains(platform);
        }

        /// <summary>The fields of the one stand-in account (for PlatformType.WeChat), all as text.</summary>
        public Hashtable GetAuthInfo(PlatformType platform)
        {
            Hashtable info = new Hashtable();
            info["expiresIn"] = "7200";
            info["userID"] = "stub_wechat_user";
            info["unionID"] = "stub_wechat_union";
            info["expiresTime"] = DateTimeOffset.UtcNow.AddSeconds(7200).ToUnixTimeMilliseconds().ToString();
            info["userName"] = "WeChatStub";
            info["openID"] = "stub_wechat_open";
            info["userIcon"] = "";
            info["token"] = "stub-token";
            return info;
        }
    }
}
