/*
 * Controller settings for module_name: isCLoseAndUnloader and isNoUseScaleWindow are true, and all
 * other behaviour is inherited unchanged from BaseController.
 */
using Code.Game.Lib;
using Code.Module.Controller;
using Code.Module.Lib;
using Code.Module.Model;
using DG.Tweening;
using Game.GameCore;
using Game.Model;
using BDFramework.UFlux;
using UnityEngine;
using BDFramework.UI;

namespace Code.Module.Controller
{  
    public class GameResultController : BaseController, IController {
        public GameResultController(WinEnum module_name){
            isCLoseAndUnloader = true;
            view_flag = module_name;
            isNoUseScaleWindow = true;
        }
    }
}
