/*
 * Confirmation dialog for CONFIRM_WINDOW_VIEW. The caller supplies a callback and a message
 * through setAgreenAction. A click on the agree button arrives as an event, which runs the
 * callback and then closes the dialog through ModuleManager. Its Text fields are bound from the
 * transform paths declared on them.
 */
using System;
using Code.Module.Lib;
using BDFramework.UFlux;
using BDFramework.UI;
using UnityEngine.UI;
using UnityEngine;

namespace Code.Module.View
{
    [UIAttribute((int)WinEnum.CONFIRM_WINDOW_VIEW, "Windows/Public/ConfirmWIndowView")]
    public class ConfirmWindowView : BaseView
    {
        [TransformPath("bg/desc")]
        Text desc = null;
        
        [TransformPath("bg/BtnAgree/Text")]
        Text agreeButtonText = null;

        [TransformPath("Image/BtnCancel/Text")]
        Text cancelButtonText = null;

        private Action _agreeAction;

        public ConfirmWindowView(string path) : base(path)
        {
        }

        /// <summary>
        /// ShowConfirmWindow calls this right after opening the module, which replaces any earlier
        /// callback and sets the message text.
        /// </summary>
        public void setAgreenAction(Action cb, string msg)
        {
            this._agreeAction = cb;
            desc.text = msg;
        }

        /// <summary>
        /// 初始化一次
        /// </summary>
        public override void Init()
        {
            base.Init();
            this.initEvent();
            this.initView();
        }

        private void initEvent()
        {
            this.AddEventListener("CLICK_CONFIRM_WINDOW_AGREE", CLICK_CONFIRM_WINDOW_AGREE);
        }

        private void CLICK_CONFIRM_WINDOW_AGREE(object obj)
        {
            // The callback runs before the module is closed, and it must already have been
            // supplied by setAgreenAction.
            this._agreeAction.Invoke();
            ModuleManager.CLoseModule(WinEnum.CONFIRM_WINDOW_VIEW);
        }

        private void initView()
        {
        }
    }
}
