/*
 * Controller settings for module_name with isCloseOtherModule and isNoUseScaleWindow set to true.
 * The init and close overrides only call the BaseController versions, so the behaviour matches the
 * base class.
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
    public class LoginController : BaseController
    {
        public LoginController(WinEnum module_name)
        {
            isCloseOtherModule = true;
            view_flag = module_name;

            isNoUseScaleWindow = true;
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
