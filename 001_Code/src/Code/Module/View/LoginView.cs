/*
 * The login screen: both login buttons run LoginUser, which branches on GameConfig.GAME_OS. On
 * android it opens the modal and starts the SDK login; on ios it only shows a prompt; on any other
 * platform it dispatches WECHAT_LOGIN_API_CALLBACK with an empty user info object. That callback
 * closes the modal, logs in through UserModel and, once the login succeeds, replaces the login
 * window with the main view. Init also has GameModelManager start its model listeners.
 */
using Code.Game.Lib;
using Code.Module.Lib;
using Code.Module.Lib.Core;
using Code.Module.Model;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using Game.GameLib;
using UnityEngine;
namespace Code.Module.View
{
    /// <summary>
    /// 登录页 
    /// </summary>
    [UI((int)WinEnum.Game_Login_View, "Windows/Login/LoginView")]
    public class LoginView : BaseView
    {
        public LoginView(string path) : base(path)
        {
        }
        public override void Init()
        {
            base.Init();
            initView();
            initEvent();

            BaseClass<GameModelManager>.getInstance().initModelListen();
        }
        private void initView()
        {
            AddEventListener("CLICK_WECHAT_LOGIN_BTN",CLICK_WECHAT_LOGIN_BTN);
            AddEventListener("CLICK_NORMAL_LOGIN_BTN",CLICK_NORMAL_LOGIN_BTN);
            AddEventListener("WECHAT_LOGIN_API_CALLBACK", WECHAT_LOGIN_API_CALLBACK);
        }

        private void CLICK_WECHAT_LOGIN_BTN(object obj)
        {
            LoginUser();
        }
        private void CLICK_NORMAL_LOGIN_BTN(object obj)
        {
            LoginUser();
        }
        private void WECHAT_LOGIN_API_CALLBACK(object obj)
        {
            // The payload is cast with as, so an object of any other type reaches API_LOGIN as
            // null.
            SdkCtrl.WeChatUserInfoVo weChatUserInfoVo = obj as SdkCtrl.WeChatUserInfoVo;
            // On paths that never opened the modal this close does nothing, because closeModule
            // ignores keys that are not live.
            ModuleManager.CLoseModule(WinEnum.GameModalView);
            Lib.Core.BaseModel<Model.UserModel>.getInstance().API_LOGIN(weChatUserInfoVo,()=> {
                openGame();
            });
        }
        

        private void LoginUser()
        {

            // This object is sent only by the default branch.
            SdkCtrl.WeChatUserInfoVo _weChatUserInfoVo = new SdkCtrl.WeChatUserInfoVo();
            string platName = global::Game.GameConfig.GAME_OS;
            switch (platName)
            {
                case "android":
                    ModuleManager.OpenModule(WinEnum.GameModalView);
                    BaseMainClass<SdkCtrl>.getInstance().wechatLogin();
                    break;
                case "ios":
                    ModuleManager.getInstance().showPromptMsg("暂时不支持IOS");
                    break;
                default:
                    GameEventManager.DispatchEvent("WECHAT_LOGIN_API_CALLBACK", _weChatUserInfoVo);
                    break;
            }

            
            
        }
        private void openGame()
        {
            // The login window closes before the main view opens.
            ModuleManager.CLoseModule(WinEnum.Game_Login_View);
            ModuleManager.OpenModule(WinEnum.Game_Main_View);
        }
        private void initEvent()
        {
        }
    }
}
