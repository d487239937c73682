/*
 * Configures a controller that leaves other modules open, unloads its window on each close and
 * shows it without the pop-in scale.
 */
using Code.Module.Lib;
using BDFramework.UI;

namespace Code.Module.Controller
{
     public class RankController :BaseController
    {
        public RankController(WinEnum module_name)
        {
            isCloseOtherModule = false;
            isCLoseAndUnloader = true;
            view_flag = module_name;
            this.isNoUseScaleWindow = true;
        }
    }
}
