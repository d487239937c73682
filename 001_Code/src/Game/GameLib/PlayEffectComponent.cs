/*
 * Shows a game object for playTime seconds, then hides it and calls the stored callback with null.
 * FixedUpdate counts down the remaining time, and hide resets it, so an early hide skips the
 * callback.
 */
using UnityEngine;
using System;

namespace Game.GameLib
{
    /// <summary>
    /// 动画播放组件
    /// </summary>
    public class PlayEffectComponent : MonoBehaviour
    {
        /// <summary>
        /// 动画播放时间
        /// </summary>
        public float playTime = 2.5f;
        private float currPlayTime = 0;
        private Action<System.Object> playFinishCb;
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="playFinish">播放完成回调</param>
        public void show(Action<System.Object> playFinish = null)
        {
            playFinishCb = playFinish;
            // Calling show again restarts the full countdown and replaces the earlier callback.
            currPlayTime = playTime;
            gameObject.SetActive(true);
        }
        /// <summary>
        /// 隐藏
        /// </summary>
        public void hide()
        {
            currPlayTime = 0;
            gameObject.SetActive(false);
        }

        private void FixedUpdate()
        {
            //当前播放时间
            if (currPlayTime > 0)
            {
                currPlayTime -= Time.deltaTime;
                if (currPlayTime <= 0)
                {
                    // Hiding first lets the callback call show again and start a new run.
                    hide();
                    if (playFinishCb!=null)
                    {
                        playFinishCb(null);
                    }
                }
            }
        }
    }
}
