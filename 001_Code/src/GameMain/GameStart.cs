using System.Reflection;
using BDFramework.UFlux;
using BDFramework.UI;
using cn.sharesdk.unity3d;
using Code.Game.Lib;
using Code.Module;
using Game;
using Game.GameCore;
using Game.GameLib;
using Game.Model;
using UnityEngine;

namespace GameMain.Core
{
    /// <summary>
    /// The launcher: sets up the SDK and audio components, fetches the version settings, then starts
    /// the code — in the editor the main part's own module, otherwise the hotfix module. It drives
    /// the game's fixed and frame updates.
    /// </summary>
    public class GameStart : MonoBehaviour
    {
        void Start()
        {
            gameObject.AddComponent<QPaySDK>();
            GameConfig.shareSDK = gameObject.AddComponent<ShareSDK>();
            gameObject.AddComponent<AudioSource>();
            gameObject.AddComponent<AudioManager>();

            GameEventManager.AddEventListener("UPDATE_VERSION_CONFIG_FINISH", UPDATE_VERSION_CONFIG_FINISH);
            VersionModel.getInstance().getVersionData();
        }

        private void UPDATE_VERSION_CONFIG_FINISH(object obj)
        {
            if (Application.isEditor)
            {
                UIManager.Inst.RegisterWindows(typeof(GameStart).Assembly.GetTypes());
                ModuleManager.OpenModule(WinEnum.Game_Login_View);
            }
            else
            {
                Assembly hotfix = Assembly.Load("CodeModule");
                UIManager.Inst.RegisterWindows(hotfix.GetTypes());
                hotfix.GetType("Game.HotfixGameStart").GetMethod("Start").Invoke(null, null);
            }
        }

        void FixedUpdate()
        {
            GameEventManager.DispatchEvent(GameEvent.GAME_FixedUpdate);
        }

        void Update()
        {
            GameEventManager.DispatchEvent("GAME_Update");
        }
    }
}
