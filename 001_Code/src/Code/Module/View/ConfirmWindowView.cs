/*
 * Shows a confirm dialog whose text and agree callback are set after opening, through
 * setAgreenAction. When the agree click event arrives, the handler runs the callback and then
 * closes this window through ModuleManager, which also drops its controller.
 */
using Code.Module;
using Code.Module.Lib;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Code.Module.View
{
    [UI((int)WinEnum.CONFIRM_WINDOW_VIEW, "Windows/Public/ConfirmWIndowView")]
    public class ConfirmWindowView : BaseView
    {
        [TransformPath("bg/desc")]
        private Text desc;

        [TransformPath("bg/BtnAgree/Text")]
        private Text agreeButtonText;

        [TransformPath("Image/BtnCancel/Text")]
        private Text cancelButtonText;

        private Action _agreeAction;

        public ConfirmWindowView(string path) : base(path) { }
        /// <summary>
        /// Stores the callback to run on agree and shows msg as the description; a later call
        /// replaces both.
        /// </summary>
        public void setAgreenAction(Action cb,string msg)
        {
            _agreeAction = cb;
            desc.text = msg;
        }
        public override void Init()
        {
            base.Init();
            initEvent();

            initView();
        }

        private void initEvent()
        {
            AddEventListener("CLICK_CONFIRM_WINDOW_AGREE", CLICK_CONFIRM_WINDOW_AGREE);
        }
        /// <summary>
        /// The callback runs before the close, so code inside it still finds this window open.
        /// </summary>
        private void CLICK_CONFIRM_WINDOW_AGREE(object obj)
        {
            _agreeAction.Invoke();
            ModuleManager.CLoseModule(WinEnum.CONFIRM_WINDOW_VIEW);
        }
        private void initView()
        {
  
        }
    }
}
