/*
 * Controller settings for module_name: isCloseOtherModule is false, and isNoUseScaleWindow and
 * isCLoseAndUnloader are true. The init and close overrides only forward to the BaseController
 * versions.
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
    /// 最强
    /// </summary>
    public class StrongController : BaseController{
        public StrongController(WinEnum module_name){
            isCloseOtherModule = false;
            view_flag = module_name;
            isNoUseScaleWindow = true;
            isCLoseAndUnloader = true;
        }

        public override void init()
        {
            base.init();
        }
        
        public override void close(){
           base.close();
        }
    }
}
