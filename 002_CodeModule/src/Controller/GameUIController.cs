/*
 * Configures a controller that unloads its window on close and shows it on the Bottom layer from
 * the base init, without the pop-in scale.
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
    public class GameUIController : BaseController, IController
    {
        public GameUIController(WinEnum module_name)
        {
            isCLoseAndUnloader = true;
            view_flag = module_name;
            this.isNoUseScaleWindow =true;
        }
    }
}
