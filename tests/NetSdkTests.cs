/*
 * Exercises the HTTP client, the version model and the SDK controller in-process, with replies
 * delivered on PlayerLoop.Tick. Echo is an HttpListener on a free loopback port, served by a
 * background thread that takes the reply status from the path and sends back the request body.
 * Post sends a form and asserts the callback waits for the next frame. The SDK test captures
 * console output to see the calls made to the device layer, and it feeds device answers back by
 * invoking QPaySDK methods through reflection. Static settings, listeners and the console are
 * restored in finally blocks so later tests start clean.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using cn.sharesdk.unity3d;
using Code.Game.Lib;
using Game;
using Game.GameCore;
using Game.GameLib;
using Game.Model;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NetSdkTests
    {
        /// <summary>
        /// The OS picks an unused port, which is released at once; with nothing bound to it, the
        /// port also serves as an address that refuses connections.
        /// </summary>
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>A listener on 127.0.0.1 that answers with the status named by the path and echoes the body.</summary>
        sealed class Echo : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Built at field initialization, so each Echo gets its own port.
            /// </summary>
            public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";
            public Echo()
            {
                listener.Prefixes.Add(Url);
                listener.Start();
                // A background thread, so a GetContext blocked at the end does not keep the test
                // process alive; Close makes GetContext throw, and the catch ends the loop.
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            HttpListenerContext c = listener.GetContext();
                            // The body is read whole and sent back unchanged, so callers see
                            // exactly what was posted.
                            byte[] body = Encoding.UTF8.GetBytes(new StreamReader(c.Request.InputStream).ReadToEnd());
                            // The path is the status code, e.g. /500 answers 500; a non-numeric
                            // path throws and stops the server.
                            c.Response.StatusCode = int.Parse(c.Request.Url.AbsolutePath.Trim('/'));
                            c.Response.OutputStream.Write(body, 0, body.Length);
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }
            public void Dispose() { listener.Close(); }
        }

        /// <summary>Posts, checks that the reply waits for the next frame, and gives back what cb got.</summary>
        static Tuple<bool, string> Post(string url, Hashtable form)
        {
            Tuple<bool, string> got = null;
            HttpClient.getInstance().post(url, form, (bool ok, string body) => got = Tuple.Create(ok, body));
            // Still null right after post, which proves the callback is not run synchronously.
            Assert.Null(got);
            // One tick is enough to deliver the reply.
            PlayerLoop.Tick();
            Assert.NotNull(got);
            return got;
        }

        /// <summary>L9: form posts (null values left out); a get sends no body; only 200 succeeds; failures still call back.</summary>
        [Fact]
        public void HttpClientPostsFormsAndReportsOnlyStatus200AsSuccess()
        {
            using (var echo = new Echo())
            {
                // The null value for b must be left out of the form, so b must not appear in the
                // echoed body.
                var ok = Post(echo.Url + "200", new Hashtable { { "a", 1 }, { "b", null }, { "c", "x" } });
                Assert.True(ok.Item1);
                Assert.Contains("a=1", ok.Item2);
                Assert.Contains("c=x", ok.Item2);
                Assert.DoesNotContain("b", ok.Item2);

                // A non-200 reply still reaches the callback with its body, flagged false.
                Assert.Equal(Tuple.Create(false, "e=boom"), Post(echo.Url + "500", new Hashtable { { "e", "boom" } }));
                // 201 also counts as failure: only 200 succeeds.
                Assert.False(Post(echo.Url + "201", new Hashtable()).Item1);

                Tuple<bool, string> got = null;
                HttpClient.getInstance().get(echo.Url + "200", (bool ok2, string body) => got = Tuple.Create(ok2, body));
                PlayerLoop.Tick();
                // A get sends no body, so the echo replies with an empty string.
                Assert.Equal(Tuple.Create(true, ""), got);
            }
            string closed = "http://127.0.0.1:" + FreePort() + "/";
            // With nothing listening the connection fails, and the callback gets false with a null
            // body.
            Assert.Equal(Tuple.Create(false, (string)null), Post(closed, new Hashtable()));

            bool called = false;
            // The overload with a parameterless callback is still called when the request fails.
            HttpClient.getInstance().post(closed, new Hashtable(), () => called = true);
            PlayerLoop.Tick();
            Assert.True(called);
        }

        /// <summary>L9: the version settings come from the server and are in place when UPDATE_VERSION_CONFIG_FINISH fires;
        /// a failed request still fires it and keeps the settings.</summary>
        [Fact]
        public void VersionModelFillsDataBeforeDispatching()
        {
            // GameConfig is static and shared with other tests, so the old URL is restored in
            // finally.
            string saved = GameConfig.version_url;
            string seen = null;
            // The listener reads the model when the event fires, so seen shows the data was filled
            // before dispatch.
            Action<object> onFinish = o => seen = VersionModel.getInstance().data.GameServer;
            using (var server = new Server())
            {
                try
                {
                    GameConfig.version_url = server.VersionUrl;
                    GameEventManager.AddEventListener("UPDATE_VERSION_CONFIG_FINISH", onFinish);
                    VersionModel.getInstance().getVersionData();
                    PlayerLoop.Tick();
                    // The server reports its own base URL as GameServer and dev as Env.
                    Assert.Equal("http://127.0.0.1:" + server.Port, seen);
                    Assert.Equal("dev", VersionModel.getInstance().data.Env);

                    seen = null;
                    // An address with nothing listening: the event must still fire, and the
                    // earlier GameServer value stays.
                    GameConfig.version_url = "http://127.0.0.1:" + FreePort() + "/server_version";
                    VersionModel.getInstance().getVersionData();
                    PlayerLoop.Tick();
                    Assert.Equal("http://127.0.0.1:" + server.Port, seen);
                }
                finally
                {
                    GameConfig.version_url = saved;
                    GameEventManager.RemoveEventListner("UPDATE_VERSION_CONFIG_FINISH", onFinish);
                }
            }
        }

        static void Native(QPaySDK q, string method, string arg)
        {
            // Calls an instance method by name, public or not, with one string, as the device side
            // would.
            typeof(QPaySDK).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(q, new object[] { arg });
        }

        static int Count(StringWriter w, string s)
        {
            // Split gives one more piece than there are matches, e.g. "xAyA" split on "A" gives 3
            // pieces, so 2.
            return w.ToString().Split(s).Length - 1;
        }

        /// <summary>L10: device calls reach the Android stand-in and the device's answers route back to the last callback given.</summary>
        [Fact]
        public void SdkCtrlCallsTheDeviceAndRoutesItsCallbacksBack()
        {
            TextWriter console = Console.Out;
            var w = new StringWriter();
            SdkCtrl.WeChatUserInfoVo login = null;
            Action<object> onLogin = o => login = (SdkCtrl.WeChatUserInfoVo)o;
            try
            {
                // Calls to the device layer show up as console text, so capturing Console.Out lets
                // the test check them.
                Console.SetOut(w);
                var go = new GameObject("sdk");
                QPaySDK q = go.AddComponent<QPaySDK>();
                // Adding the component is enough to register it in GameConfig.
                Assert.Same(q, GameConfig.qpaysdk);
                GameConfig.shareSDK = go.AddComponent<ShareSDK>();
                SdkCtrl sdk = SdkCtrl.getInstance();
                GameEventManager.AddEventListener("WECHAT_LOGIN_API_CALLBACK", onLogin);
                const string act = "[Android] com.unity3d.player.UnityPlayer.currentActivity.";

                // Starting values of "none" tell a callback that never ran apart from one that ran
                // with null.
                string first = "none", check = null, oaid = null, imei = "none";
                sdk.androidImeiCheck(r => first = r);
                sdk.androidImeiCheck(r => check = r);
                Assert.Contains(act + "checkImei()", w.ToString());
                // Only the latest callback gets the answer; first keeps "none".
                Native(q, "callbackAllowImei", "1");
                Assert.Equal("1", check);
                // A null answer reaches the callback as "0".
                Native(q, "callbackAllowImei", null);
                Assert.Equal("0", check);
                Assert.Equal("none", first);

                sdk.androidOaid(r => oaid = r);
                Assert.Contains(act + "getDeviceId()", w.ToString());
                Native(q, "deviceIdCallback", "oaid-1");
                Assert.Equal("oaid-1", oaid);

                sdk.androidImei(r => imei = r);
                Assert.Contains(act + "getSystemService(phone)", w.ToString());
                Assert.Contains(".getMeid()", w.ToString());
                // imei started as "none", so null here means the callback already ran, with null,
                // during the call.
                Assert.Null(imei);

                sdk.payAli("order=1");
                Assert.Contains(act + "payAli(order=1)", w.ToString());
                sdk.payWechat("a", "b", "c", "d", "e", "f", "g", "h");
                Assert.Contains(act + "payWechat(a, b, c, d, e, f, g, h)", w.ToString());

                // Clears the saved install data so the first init has to ask the device.
                Code.Lib.GamePlayerPrefs.SetString("getOpeninstallParamsKey", "");
                int installs = 0;
                sdk.openinstallSdkInit(() => installs++);
                // The first init asks the device once and holds its callback until the device
                // answers.
                Assert.Equal(1, Count(w, act + "getOpenInstallData()"));
                Assert.Equal(0, installs);
                q.installFormUidCallBack("");
                Assert.Equal(1, installs);
                // An empty uid from the device is stored as "local".
                Assert.Equal("local", Code.Lib.GamePlayerPrefs.GetString("installFormUidCallBack"));
                sdk.openinstallSdkInit(() => installs++);
                // With the answer saved, a second init calls back at once without asking the
                // device again, so the count stays 1.
                Assert.Equal(2, installs);
                Assert.Equal(1, Count(w, act + "getOpenInstallData()"));

                sdk.wechatLogin();
                Assert.Null(login);
                // The login answer arrives only after frames pass, so the listener stays empty
                // until the ticks run.
                for (int i = 0; i < 50; i++) PlayerLoop.Tick();
                Assert.Equal("stub_wechat_union", login.unionID);
                Assert.Equal("WeChatStub", login.userName);
                Assert.True(login.isLoginSucc);
                Assert.False(login.isVisual);
                // A cancel reported through authHandler marks the login as failed.
                GameConfig.shareSDK.authHandler(0, ResponseState.Cancel, PlatformType.WeChat, new Hashtable());
                Assert.False(login.isLoginSucc);

                sdk.makeVisualDataLogin("p1");
                Assert.True(login.isVisual);
                // A visual login uses the given id for union id, user name and open id alike: "p1"
                // three times.
                Assert.Equal("p1p1p1", login.unionID + login.userName + login.openID);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the console captured
                // for later tests.
                Console.SetOut(console);
                GameEventManager.RemoveEventListner("WECHAT_LOGIN_API_CALLBACK", onLogin);
            }
        }
    }
}
