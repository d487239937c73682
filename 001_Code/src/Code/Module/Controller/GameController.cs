/*
 * Controller settings for the module named by module_name, with isCLoseAndUnloader and
 * isNoUseScaleWindow set to true. Everything else, including layer and init, is left as
 * BaseController provides it.
 */
using Code.Game.Lib;
using Code.Module.Controller;
using Code.Module.Lib;
using Code.Module.Model;
using Game.GameCore;
using BDFramework.UFlux;
using UnityEngine;
using BDFramework.UI;
using Code.BDFramework;

namespace Code.Module.Controller
{
    /// <summary>
    /// 单模块窗口管理
    /// </summary>
    public class GameController : BaseController, IController {
        public GameController(WinEnum module_name) {
            isCLoseAndUnloader = true;
            view_flag = module_name;
            isNoUseScaleWindow = true;
        }
    }
}
