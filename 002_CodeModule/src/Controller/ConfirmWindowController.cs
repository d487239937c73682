/*
 * Configures a confirm popup that leaves other modules open, stays loaded after closing and skips
 * the pop-in scale. Its init runs from the base constructor and sets the Top layer with mask
 * reset.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Module.Lib;
using Code.Module.View;
using UnityEngine;


namespace Code.Module.Controller
{
	/// <summary>
	/// 弹出确认窗口
	/// </summary>
	public class ConfirmWindowController : BaseController   
	{
		public ConfirmWindowController(WinEnum module_name) : base()
		{
			isCloseOtherModule = false;
			view_flag = module_name;
			this.isNoUseScaleWindow = true;
			this.isCLoseAndUnloader = false;
		}

		public override void init()
		{
			base.init();
			this.resetMask = true;
			this.layer = UILayer.Top;
		}

	}
}
