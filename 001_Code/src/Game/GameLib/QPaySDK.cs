/*
 * Bridges Unity to methods of the current Android activity, reached each time through
 * UnityPlayer.currentActivity and called by name. Awake publishes the component as
 * GameConfig.qpaysdk, which SdkCtrl reads in its constructor, so this object must wake first. Most
 * requests return nothing; answers come back through the one-string methods below, which log and
 * turn their argument into GameEventManager events or a stored callback. The IMEI read is the
 * exception: it finishes and dispatches its event before returning.
 */
using Game.GameCore;
using UnityEngine;

namespace Game.GameLib
{
    public class QPaySDK : MonoBehaviour
    {
        protected string preWechatPayId = "";

        private void Awake()
        {
            GameConfig.qpaysdk = this;
        }

        public void androidCheckImei()
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("checkImei");
        }

        void callbackAllowImei(string isAllow)
        {
            Debug.LogError ("callbackAllowImei callback~~~~~");
            // Only the exact string "1" gives true; "0", any other text or null gives false, and
            // the bool goes out boxed for SdkCtrl to unbox.
            GameEventManager.DispatchEvent ("GAME_SYSTEM_TRIGGER_IMEI_CHECKBACK", isAllow == "1");
        }

        void deviceIdCallback(string oaid)
        {
            Debug.LogError("oaid callback="+oaid);
            GameEventManager.DispatchEvent("GAME_SYSTEM_TRIGGER_OAID_RESULT", oaid);
        }

        public void androidGetImei()
        {

            string meid = "";
            AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");

              // Only the getMeid call below is guarded; a failure in reaching the activity or the
              // phone service propagates to the caller and no event is sent.
              AndroidJavaObject manager = jo.Call<AndroidJavaObject>("getSystemService", "phone");

                UnityEngine.Debug.Log("run getMeid");
                // Whatever getMeid returns, null included, is dispatched unchanged and
                // synchronously; when the device refuses the call, "" is dispatched.
                try { meid = manager.Call<string>("getMeid"); }
                catch (System.Exception e) { Debug.LogError(e); }

                GameEventManager.DispatchEvent("GAME_SYSTEM_TRIGGER_IMEI_RESULT", meid);
        }

        public void androidGetOaid()
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Returns at once; the id arrives later through deviceIdCallback as
            // GAME_SYSTEM_TRIGGER_OAID_RESULT.
            jo.Call("getDeviceId");

        }

        private System.Action getOpenInstallDataCb;

        string getOpeninstallParamsKey()
        {
            return "getOpeninstallParamsKey";
        }

        public void getOpenInstallData(System.Action cb)
        {
            var isHad = Code.Lib.GamePlayerPrefs.GetString(getOpeninstallParamsKey(), "");
            // A stored non-empty value means install data was already received, so cb runs
            // immediately and the activity is not asked again.
            if (!string.IsNullOrEmpty(isHad))
            {
                cb();
                return;
            }

            // One field holds the pending callback, so a second call before the answer replaces
            // the first caller's cb.
            getOpenInstallDataCb = cb;
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("getOpenInstallData");
        }

        public void aliPay(string payinfo)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("payAli", new object[] {payinfo});
        }

        public void wechatPay(string appId, string partnerId, string prepayId, string nonceStr, string timeStamp, string packageValue,
                              string sign, string sign2)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("payWechat", new object[] {appId, partnerId, prepayId, nonceStr, timeStamp, packageValue, sign, sign2});
        }

        public void installFormUidCallBack(string uid)
        {
            if (string.IsNullOrEmpty(uid))
            {
                // Substituting "local" keeps the stored value non-empty, so later
                // getOpenInstallData calls short-circuit even when no uid came back.
                uid = "local";
            }

            Debug.LogError("@@@@@@@@@@@@@@@@@@分享来至UID" + uid);

            Code.Lib.GamePlayerPrefs.SetString("installFormUidCallBack", uid);
            Code.Lib.GamePlayerPrefs.SetString(getOpeninstallParamsKey(), uid);
            getOpenInstallDataCb();
        }
        public void oaidCallback(string oaid)
        {
            Debug.LogError("oaidCallback "+oaid);
            // Dispatches under GAME_SYS_OAID, a different key from the one deviceIdCallback uses.
            GameEventManager.DispatchEvent("GAME_SYS_OAID", oaid);
        }

        public void wechatPayCallback(string result)
        {
            // Both pay callbacks only log; the result string is not forwarded anywhere.
            Debug.Log("wechat pay callback to unity");
        }

        public void aliPayCallback(string result)
        {
            Debug.LogError("ali Pay Callback to unity");
        }
    }
}
