/*
 * Main menu that shows the user's name, gold and avatar from UserModel and refreshes the name and
 * gold on UPDATE_USER. Its buttons open the game, rank or upgrade views. Only Start closes the
 * menu first. Each Init clears the stored score so the last run's data does not carry into the
 * next.
 */
using Game.GameLib;
using Code.Module.Lib;
using Code.Module.Model;
using Game.Lib;
using UnityEngine.UI;
using UnityEngine;
using BDFramework.UI;
using Game.GameCore;
using Game;
using BDFramework.UFlux;

namespace Code.Module.View
{
    /// <summary>
    /// 主界面
    /// </summary>
    [UIAttribute((int)WinEnum.Game_Main_View, //
        "Windows/Main/MainView")]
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

        override public void Init()
        {
            base.Init();
            this.initEvent();
            this.initView();

            // 玩过一次的游戏数据，不能带入下一轮
            UserModel.getInstance().clearScore();
        }
        private void initView()
        {
            UPDATE_USER();
            // 加载头像
            if (UserModel.getInstance().Data.head_url != "")
            {
                Functions.loadWWWImage(avatar, UserModel.getInstance().Data.head_url);
            }
        }
        private void UPDATE_USER(object obj = null)
        {
            // 更新钱
            user_name.text = UserModel.getInstance().Data.user_name;
            // Gold is shown as its plain string form, such as 1500, without formatting.
            user_gold.text = UserModel.getInstance().Data.gold + "";
        }
        private void initEvent()
        {
            this.AddEventListener("CLICK_START_GAME", CLICK_START_GAME);
            this.AddEventListener("CLICK_RANK", CLICK_RANK);
            this.AddEventListener("CLICK_OPEN_STRONG", CLICK_OPEN_STRONG);

            this.AddEventListener("UPDATE_USER", UPDATE_USER);
        }
        private void CLICK_START_GAME(object obj)
        {
            // 加载层级处理
            ModuleManager.CLoseModule(WinEnum.Game_Main_View);
            
            // GAME_START is dispatched after Game_View is opened. GameUIView, which Game_View
            // opens, listens for it to hide its best-score labels.
            ModuleManager.OpenModule(WinEnum.Game_View);
            GameEventManager.DispatchEvent("GAME_START", null);
        }
        private void CLICK_RANK(object obj)
        {
            // Rank and upgrade views open over the menu without closing it.
            ModuleManager.OpenModule(WinEnum.Game_Rank);
        }
        private void CLICK_OPEN_STRONG(object obj)
        {
            ModuleManager.OpenModule(WinEnum.Game_Strong_View);
        }

    }

}
