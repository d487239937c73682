/*
 * The main menu: it shows the user name, gold and avatar, clears the previous run's score on Init,
 * and refreshes name and gold whenever UPDATE_USER is dispatched. Its buttons open the game, the
 * rank window and the strengthen window.
 */
using Code.Module.Lib;
using Code.Module.Lib.Core;
using Code.Module.Model;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using Game.Lib;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Module.View
{
    /// <summary>
    /// 主页 
    /// </summary>
    [UI((int)WinEnum.Game_Main_View, "Windows/Main/MainView")]
    public class MainView : BaseView
    {
        [TransformPath("avatar/user_name")]
        private Text user_name;
        [TransformPath("avatar")]
        private Image avatar;
        [TransformPath("gold_border/Text")]
        private Text user_gold;
        public MainView(string path) : base(path)
        {
        }
        public override void Init()
        {
            base.Init();
            initEvent();
            initView();
            //清除上一场的分数
            UserModel.getInstance().clearScore();
            
        }
        private void initView()
        {
            UPDATE_USER();
            // An empty head_url leaves the avatar unchanged.
            if (UserModel.getInstance().Data.head_url != "")
            {
                Functions.loadWWWImage(avatar, UserModel.getInstance().Data.head_url);
            }
        }
        private void UPDATE_USER(object obj = null)
        {
            user_name.text = UserModel.getInstance().Data.user_name;
            user_gold.text = "" + UserModel.getInstance().Data.gold;
        }
        private void initEvent()
        {
            AddEventListener("CLICK_START_GAME", CLICK_START_GAME);
            AddEventListener("CLICK_RANK",CLICK_RANK);
            AddEventListener("CLICK_OPEN_STRONG", CLICK_OPEN_STRONG);

            AddEventListener("UPDATE_USER", UPDATE_USER);
        }

        private void CLICK_START_GAME(object obj)
        {
            // The menu closes before the game opens. GAME_START is dispatched last, after GameView
            // has opened the HUD that hides its best-score labels on that event.
            ModuleManager.CLoseModule(WinEnum.Game_Main_View);
            ModuleManager.OpenModule(WinEnum.Game_View);
            GameEventManager.DispatchEvent("GAME_START");
        }
        private void CLICK_RANK(object obj)
        {
            // Rank and strengthen open over the menu without closing it.
            ModuleManager.OpenModule(WinEnum.Game_Rank);
        }
        private void CLICK_OPEN_STRONG(object obj)
        {
            ModuleManager.OpenModule(WinEnum.Game_Strong_View);
        }
    }
}
