/*
 * Configures a modal on the Top layer that is unloaded on close. The layer is set in the
 * constructor body, after the base constructor's init has already set Bottom.
 */
using BDFramework.UFlux;
using Code.Lib;
using Code.Module.Lib;
using Code.Module.View;
using UnityEngine;
using BDFramework.UI;
using Game.GameLib;
using Game.GameCore;

namespace Code.Module.Controller
{
    /// <summary>
    /// 模态框
    /// </summary>
    public class GameModalController : BaseController, IController
    {
        public GameModalController(WinEnum module_name)
        {
            isCLoseAndUnloader = true;
            view_flag = module_name;
            // False lets BaseController.show run the pop-in animation, because isCloseOtherModule
            // keeps its default of false.
            this.isNoUseScaleWindow =false;
            this.layer = UILayer.Top;
        }

     
       
    }
}
