/*
 * Controller settings for the module_name window: isCLoseAndUnloader and isNoUseScaleWindow are
 * true, and layer is set to UILayer.Top in the constructor.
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
    /// 请求提示
    /// </summary>
    public class HttpModalController:BaseController{
         public HttpModalController(WinEnum module_name){
            isCLoseAndUnloader = true;
            view_flag = module_name;
            isNoUseScaleWindow = true;
            layer = UILayer.Top;
        }
    }
}
