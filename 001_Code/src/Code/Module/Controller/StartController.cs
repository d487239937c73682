/*
 * Controller settings for module_name with isCloseOtherModule and isNoUseScaleWindow true. The
 * init and close overrides only forward to BaseController, so the behaviour is unchanged.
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
    public class StartController : BaseController
    {
        public StartController(WinEnum module_name)
        {
            isCloseOtherModule = true;
            view_flag = module_name;
            isNoUseScaleWindow = true;
        }


        public override void init()
        {
            base.init();
        }
        
        public override void close()
        {
            base.close();
        }


        
    }
}
