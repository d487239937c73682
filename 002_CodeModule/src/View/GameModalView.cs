
/*
 * Modal window for Windows/Public/GameModalView that other views open while they wait on the
 * platform SDK, such as during login or an ad. It closes itself when the CLOSE_GAME_MODAL game
 * event arrives.
 */
using DG.Tweening;
using Game.GameLib;
using Code.Module.Lib;
using Code.Module.Model;
using Game.Lib;
using Game;
using Game.GameCore;
using UnityEngine.UI;
using UnityEngine;
using BDFramework.UI;
using BDFramework;
using BDFramework.UFlux;

namespace Code.Module.View
{
    [UIAttribute((int)WinEnum.GameModalView, //
      "Windows/Public/GameModalView")]
    public class GameModalView : BaseView
    {
        public GameModalView(string path) : base(path)
        {
        }

        override public void Init()
        {
            base.Init();
            // The listener is added after base.Init, so the modal can only be dismissed by the
            // event once it is initialised.
            this.AddEventListener(GameEvent.CLOSE_GAME_MODAL, CLOSE_GAME_MODAL);
        }

        private void CLOSE_GAME_MODAL(object obj)
        {
            ModuleManager.CLoseModule(WinEnum.GameModalView);
        }
    }

}
