/*
 * Sets isCLoseAndUnloader and isNoUseScaleWindow to true for the module named by module_name;
 * everything else is inherited from BaseController.
 */
using Code.Game.Lib;
using Code.Module.Controller;
using Code.Module.Lib;
using Code.Module.Model;
using DG.Tweening;
using Game.GameCore;
using Game.Model;
using BDFramework.UFlux;
using BDFramework.UI;

namespace Code.Module.Controller
{  
    public class GameUIController : BaseController, IController {
        public GameUIController(WinEnum module_name){
            isCLoseAndUnloader = true;
            view_flag = module_name;
            isNoUseScaleWindow = true;
        }
    }
}
