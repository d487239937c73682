/*
 * Drives one UI window, named by view_flag, through UIManager. Show can close other modules, loads
 * the window only when it is not already loaded, shows it on the chosen layer and may play a
 * pop-in scale. Close hides the window and, when isCLoseAndUnloader is set, unloads it and clears
 * isLoad so the next show reloads it.
 */
using BDFramework.UFlux;
using BDFramework.UI;
using DG.Tweening;
using Game.GameCore;
using UnityEngine;



namespace Code.Module.Lib
{
    public class BaseController : IController
    {

        protected UILayer layer;
        protected bool isLoad;

        protected bool resetMask;

        /// <summary>
        /// 是否关闭其他模块 全屏弹出
        /// </summary>
        protected bool isCloseOtherModule;

        protected string controller_name;
        protected WinEnum view_flag;
        protected bool isCLoseAndUnloader;
        public string ControllerName { get { return controller_name; } }

        public bool isNoUseScaleWindow;

        /// <summary>
        /// init is virtual and runs here, before any subclass constructor body, so subclass fields
        /// set in init can be overwritten by their constructors.
        /// </summary>
        protected BaseController()
        {
            this.init();
        }

        public IWindow getWindow()
        {
            return UIManager.Inst.GetWindow((int) view_flag);
        }

        public virtual void close()
        {
            UIManager.Inst.CloseWindow(view_flag, true);

            // Without clearing isLoad here, the next show would skip LoadWindow for a window that
            // is no longer loaded.
            if (isCLoseAndUnloader)
            {
                UIManager.Inst.UnLoadWindow(view_flag);
                isLoad = false;
            }
        }

        public virtual void hide()
        {

        }

        public virtual void init()
        {
            this.layer = UILayer.Bottom;
        }

        /// <summary>
        /// The window is loaded on the first show and again after a close that unloaded it; other
        /// shows reuse it.
        /// </summary>
        public virtual void show()
        {
            if (isCloseOtherModule)
                GameEventManager.DispatchEvent(GameEvent.GAME_CLOSE_OTHER_MODULE, this);

            if (!isLoad)
            {
                UIManager.Inst.LoadWindow(view_flag);
                isLoad = true;
            }

            UIManager.Inst.ShowWindow(view_flag, this.resetMask, this.layer);

            Debug.Log("show window");
            Debug.Log(this.view_flag);

            checkAndSetPopWindow();
        }

        /// <summary>
        /// The pop-in only runs for windows that don't close other modules and don't set
        /// isNoUseScaleWindow. The window must be a BaseView. It starts at 0.5 scale, grows to 1.1
        /// over 0.35 s, then settles to 1 in 0.05 s.
        /// </summary>
        private void checkAndSetPopWindow()
        {
            if (!isCloseOtherModule)
            {
                if (isNoUseScaleWindow) { return; }
                Transform view = (getWindow() as BaseView).Transform;
                view.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                Sequence seq1 = DOTween.Sequence();
                seq1.Append(view.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.35f));
                seq1.Append(view.DOScale(Vector3.one, 0.05f));
            }
        }
    }
}
