/*
 * Configures a full-screen controller: show dispatches the close-other-modules event first. The
 * window stays loaded after close, and init and close only defer to the base.
 */
using Code.Module.Lib;
using BDFramework.UI;

namespace Code.Module.Controller
{
     public class LoginController :BaseController
    {
        public LoginController(WinEnum module_name)
        {
            isCloseOtherModule = true;
            view_flag = module_name;
            this.isNoUseScaleWindow = true;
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
