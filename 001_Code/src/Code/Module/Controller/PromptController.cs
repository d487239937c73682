/*
 * Controller settings for the window named by module_name: isCloseOtherModule and
 * isCLoseAndUnloader are false and isNoUseScaleWindow is true, and init also turns on resetMask
 * and the Top UI layer.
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
    /// 提示
    /// </summary>
    public class PromptController : BaseController{
        public PromptController(WinEnum module_name){
            isCloseOtherModule = false;
            view_flag = module_name;
            isNoUseScaleWindow = true;
            isCLoseAndUnloader = false;
        }

        public override void init()
        {
            // resetMask and layer are assigned after base.init, so they override whatever
            // base.init sets.
            base.init();
            resetMask = true;
            layer = UILayer.Top;
        }
    }
}
