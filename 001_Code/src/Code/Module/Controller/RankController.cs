/*
 * Controller settings for module_name: isCloseOtherModule is false, and isCLoseAndUnloader and
 * isNoUseScaleWindow are true. Nothing else is overridden.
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

namespace Code.Module.Controller{
    public class RankController :BaseController{
        public RankController(WinEnum module_name)
        {
            isCloseOtherModule = false;
            isCLoseAndUnloader = true;
            view_flag = module_name;
            isNoUseScaleWindow = true;
        }
    }
}
