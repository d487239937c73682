
/*
 * Loading modal with a spinner image. FixedUpdate adds Time.deltaTime to a timer, and once the
 * timer passes 0.5 it turns the spinner every tick. closeRunning hides the spinner without closing
 * the window.
 */
using DG.Tweening;
using Game.GameLib;
using Code.Module.Lib;
using Code.Module.Model;
using Game.Lib;
using Game;
using Game.GameCore;
using UnityEngine.UI;
using UnityEngine;
using BDFramework.UI;
using BDFramework;
using BDFramework.UFlux;

namespace Code.Module.View
{
    /// <summary>
    /// 模态框
    /// </summary>
    [UIAttribute((int)WinEnum.HTTP_MODAL_VIEW, //
      "Windows/Public/HttpModalView")]
    public class HttpModalView : BaseView
    {
        [TransformPath("bg/loading")]
        private Image loading;

        /// <summary>
        /// Seconds since Init; reset there so the half-second delay restarts each time the modal
        /// opens.
        /// </summary>
        private double time = 0;
        private float ij = 1;
        public HttpModalView(string path) : base(path)
        {
        }

        public void closeRunning()
        {
            this.loading.gameObject.SetActive(false);
        }

        override public void Init()
        {
            base.Init();

            this.initView();
        }

        private void initView()
        {
            this.time = 0;
        }

        override public void FixedUpdate()
        {
            base.FixedUpdate();
            this.time += Time.deltaTime;
            // Requests that finish within half a second show no spinning at all.
            if (this.time > 0.5)
            {
                // A steady step of ij degrees each tick.
                this.loading.transform.Rotate(new Vector3(0, 0, this.ij));
            }
        }
    }

}
