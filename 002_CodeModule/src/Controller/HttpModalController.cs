/*
 * Configures a modal that sits on the Top layer and is unloaded on every close, so each show loads
 * it again. It has no pop-in scale.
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
    /// 模态框 , 在HTTP请求中使用
    /// </summary>
    public class HttpModalController : BaseController
    {
        public HttpModalController(WinEnum module_name)
        {
            isCLoseAndUnloader = true;
            view_flag = module_name;
            this.isNoUseScaleWindow = true;
            this.layer = UILayer.Top;
        }

 

       
    }
}
