using cn.sharesdk.unity3d;
using Game.GameLib;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Game-wide settings and the SDK components the launcher publishes.
    /// </summary>
    public class GameConfig
    {
        /// <summary>
        /// The design resolution, portrait.
        /// </summary>
        public static float BASE_WIDTH = 720f;
        public static float BASE_HEIGHT = 1280f;
        /// <summary>
        /// Views keep the base width and follow the screen's height.
        /// </summary>
        public static bool isFllowerWidth = true;
        /// <summary>
        /// Logs every request's url and reply.
        /// </summary>
        public static bool isDebug = false;
        /// <summary>
        /// The version settings' address; by default the game server on this machine.
        /// </summary>
        public static string version_url = "http://127.0.0.1:8080/server_version?version=1";

        public static ShareSDK shareSDK;
        public static QPaySDK qpaysdk;

        /// <summary>
        /// "android", "ios", else "pc".
        /// </summary>
        public static string GAME_OS
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                        return "android";
                    case RuntimePlatform.IPhonePlayer:
                        return "ios";
                    default:
                        return "pc";
                }
            }
        }
    }
}
