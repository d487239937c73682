/*
 * Configures notification windows that keep other modules open, stay loaded after closing so later
 * shows reuse them, and skip the pop-in scale.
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
    /// 一些通知窗口 
    /// </summary>
    public class PromptController : BaseController
    {

        public PromptController(WinEnum module_name) : base()
        {
            isCloseOtherModule = false;
            view_flag = module_name;
            this.isNoUseScaleWindow = true;
            this.isCLoseAndUnloader = false;
        }

        /// <summary>
        /// The base constructor calls this override, so the Top layer and mask reset are already in
        /// place before the constructor body runs.
        /// </summary>
        public override void init()
        {
            base.init();
            this.resetMask = true;
            this.layer = UILayer.Top;
        }

      
    }
}
