/*
 * Login screen. Both login buttons lead to LoginUser, which branches on GameConfig.GAME_OS.
 * Android opens the blocking modal and starts the WeChat SDK login, iOS only shows a prompt, and
 * any other OS dispatches WECHAT_LOGIN_API_CALLBACK at once with an empty WeChatUserInfoVo. That
 * callback closes the modal and calls UserModel.API_LOGIN. On success it swaps the login view for
 * the main view. Init also starts the model listeners through GameModelManager.
 */
using Code.Game.Lib;
using Code.Lib;
using Code.Module.Lib;
using Code.Module.Model;
using Game;
using Game.GameCore;
using Game.GameLib;
using Game.Lib;
using UnityEngine;
using UnityEngine.UI;
using BDFramework.UI;
using BDFramework;
using BDFramework.UFlux;

namespace Code.Module.View
{
    [UIAttribute((int)WinEnum.Game_Login_View, //
       "Windows/Login/LoginView")]
    public class LoginView : BaseView
    {
        public LoginView(string path) : base(path)
        {
        }

        override public void Init()
        {
            base.Init();
            this.initView();
            this.initEvent();
            // 初始化数据监听
            GameModelManager.getInstance().initModelListen();
        }
        private void initView()
        {
            this.AddEventListener("CLICK_WECHAT_LOGIN_BTN", CLICK_WECHAT_LOGIN_BTN);
            this.AddEventListener("CLICK_NORMAL_LOGIN_BTN", CLICK_NORMAL_LOGIN_BTN);

            this.AddEventListener("WECHAT_LOGIN_API_CALLBACK", WECHAT_LOGIN_API_CALLBACK);
        }
        private void CLICK_WECHAT_LOGIN_BTN(object obj)
        {
            this.LoginUser();
        }

        private void CLICK_NORMAL_LOGIN_BTN(object obj)
        {
            this.LoginUser();
        }
        private void WECHAT_LOGIN_API_CALLBACK(object obj)
        {
            // The cast yields null for any payload of another type, and that null is passed to
            // API_LOGIN unchanged.
            SdkCtrl.WeChatUserInfoVo wechat = obj as SdkCtrl.WeChatUserInfoVo;
            // Closes the modal that LoginUser opened on Android before the login API call begins.
            ModuleManager.CLoseModule(WinEnum.GameModalView);
            // 1.1 开始调接口
            UserModel.getInstance().API_LOGIN(wechat, () =>
            {
                this.openGame();
            });
        }
        private void LoginUser()
        {
            // Only used on the default branch, where it stands in for SDK user info as an empty
            // object.
            SdkCtrl.WeChatUserInfoVo data = new SdkCtrl.WeChatUserInfoVo();
            switch (GameConfig.GAME_OS)
            {
                case "android":
                    //1.1登录处理,微信等系统没有回调前，添加加载态的界面防止重复点击
                    ModuleManager.OpenModule(WinEnum.GameModalView);
                    SdkCtrl.getInstance().wechatLogin();
                    break;
                case "ios":
                    ModuleManager.getInstance().showPromptMsg("暂时不支持IOS");
                    break;
                default:
                    // Routes through the same event handler as the SDK path, so login behaves the
                    // same apart from the user data.
                    GameEventManager.DispatchEvent("WECHAT_LOGIN_API_CALLBACK", data);
                    break;
            }
        }

        // 打开成功
        private void openGame()
        {
            // The login view closes before the main view opens.
            ModuleManager.CLoseModule(WinEnum.Game_Login_View);
            ModuleManager.OpenModule(WinEnum.Game_Main_View);
        }
        private void initEvent()
        {

        }
    }

}
