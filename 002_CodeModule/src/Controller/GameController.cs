/*
 * Configures a controller whose window is unloaded on every close and shown on the Bottom layer
 * set by the base init, with no pop-in scale animation.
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
    public class GameController : BaseController, IController
    {
        public GameController(WinEnum module_name)
        {
            isCLoseAndUnloader = true;
            view_flag = module_name;
            isNoUseScaleWindow = true;
        }


       
      
    }
}
