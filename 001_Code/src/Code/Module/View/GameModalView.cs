/*
 * A blocking overlay that stays open until CLOSE_GAME_MODAL is dispatched. The handler closes it
 * through ModuleManager, which also removes its controller; LoginView and GameResultView close it
 * the same way once an SDK step finishes.
 */
using Code.Module.Lib;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Module.View
{
    /// <summary>
    /// 过渡页 
    /// </summary>
    [UI((int)WinEnum.GameModalView, "Windows/Public/GameModalView")]
    public class GameModalView  : BaseView
    {
        public GameModalView(string path) : base(path)
        {
        }
        public override void Init()
        {
            base.Init();
            AddEventListener(GameEvent.CLOSE_GAME_MODAL,CLOSE_GAME_MODAL);
        }

        private void CLOSE_GAME_MODAL(object obj)
        {
            ModuleManager.CLoseModule(WinEnum.GameModalView);
        }
    }
}
