/*
 * Controller settings for the window named by module_name: isCloseOtherModule and
 * isCLoseAndUnloader are false and isNoUseScaleWindow is true, and init adds resetMask and the Top
 * UI layer.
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

namespace Code.Module.Controller{
    /// <summary>
    /// 确认窗口
    /// </summary>
    public  class ConfirmWindowController:BaseController{
        public ConfirmWindowController(WinEnum module_name){
            isCloseOtherModule = false;
            view_flag = module_name;
            isNoUseScaleWindow = true;
            isCLoseAndUnloader = false;
        }
        public override void init()
        {
            // These are set after base.init, so they take precedence over anything base.init
            // assigns.
            base.init();
            resetMask = true;
            layer = UILayer.Top;
        }
    }
}
