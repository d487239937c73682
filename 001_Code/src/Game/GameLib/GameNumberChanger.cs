using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using Code.Game.Lib;

namespace Game.GameLib
{
    /// <summary>
    /// 数字跳动效果
    /// </summary>
    public class GameNumberChanger : MonoBehaviour
    {
        /// <summary>
        /// 需要跳动的Text文字
        /// </summary>
        public Text text;
        /// <summary>
        /// oldval is where the next tween starts, so each animated update counts from the last
        /// value that was set.
        /// </summary>
        private long oldval = 0;
        private long newVal = 0;
        private Sequence seq;
        private void Awake()
        {
            // The sequence is kept alive until it is replaced or the component is destroyed, so
            // animated updates made in the same frame are appended after the ones already queued.
            seq = DOTween.Sequence();
            seq.SetAutoKill(false);
        }
        private void OnDestroy()
        {
            seq.Kill();
        }
        /// <summary>
        /// 设定值
        /// </summary>
        /// <param name="inval">设定数值</param>
        /// <param name="noAni">是否不使用动画</param>
        /// <param name="preExtStr">自身文字拓展开始部分</param>
        /// <param name="lastExtStr">自身文字拓展结束部分</param>
        public void setVal(long inval, bool noAni = false, string preExtStr = "", string lastExtStr = "")
        {
            if (noAni)
            {
                // Jumping straight to the value also moves the start point, so the next animated
                // update begins from here.
                oldval = newVal = inval;
                this.text.text = preExtStr + inval + lastExtStr;
            }
            else
            {
                newVal = inval;
                // A sequence takes no more tweens once it has started, so a started one is replaced.
                if (seq.IsInitialized())
                {
                    seq.Kill();
                    seq = DOTween.Sequence();
                    seq.SetAutoKill(false);
                }
                seq.Append(DOTween.To(delegate (float val) {
                    // Flooring shows whole numbers while the tween passes through fractions; going
                    // from 10 to 13 shows 10, 11, 12 and then 13.
                    var floatVal = Math.Floor(val);
                    this.text.text = preExtStr + floatVal + lastExtStr;
                }, oldval, newVal, 0.4f));
                // Updated right away instead of when the tween finishes, so calls in the same frame
                // chain one step after another, and a later call counts on from the last value set.
                oldval = newVal;
            }
        }
    }
}
