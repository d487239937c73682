/*
 * A loading overlay whose spinner starts rotating half a second after Init and keeps turning on
 * every fixed update after that. closeRunning hides the spinner.
 */
using Code.Module.Lib;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using UnityEngine;

using UnityEngine.UI;

namespace Code.Module.View
{
    /// <summary>
    /// 过渡页 
    /// </summary>
    [UI((int)WinEnum.HTTP_MODAL_VIEW, "Windows/Public/HttpModalView")]
    public class HttpModalView : BaseView
    {
        [TransformPath("bg/loading")]
        private Image loading;

        /// <summary>
        /// Seconds since Init, summed from Time.deltaTime and reset to 0 in initView.
        /// </summary>
        double time = 0.0;//网络请求计时
        float ij = 1;
        public HttpModalView(string path) : base(path)
        {
        }
        public void closeRunning()
        {
            loading.gameObject.SetActive(false);
        }
        public override void Init()
        {
            base.Init();
            initView();

        }
        private void initView()
        {
            time = 0;
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step length, so time
            // tracks elapsed seconds; for example, the spinner starts after 0.5 s.
            time += Time.deltaTime;
            if(time>0.5)
            {
                // A steady step of ij degrees on every fixed update.
                loading.transform.Rotate(new Vector3(0,0, ij));
            }
        }
    }
}
