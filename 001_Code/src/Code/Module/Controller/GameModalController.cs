/*
 * Controller settings for module_name with isCLoseAndUnloader true and isNoUseScaleWindow false.
 * The Top UI layer is chosen in the constructor rather than in an init override.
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
    /// <summary>
    /// 单模块窗口管理
    /// </summary>
    public class GameModalController : BaseController, IController {

        public GameModalController(WinEnum module_name)
        {
            isCLoseAndUnloader = true;
            view_flag = module_name;
            isNoUseScaleWindow = false;
            layer = UILayer.Top;
        }
    }
}
