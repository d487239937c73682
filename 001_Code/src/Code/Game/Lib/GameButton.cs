/*
 * A UI button component that turns pointer input into game events. A click dispatches a before
 * hook, then its own game_event with game_event_param when that is set, then an after hook.
 * Pressing scales the button up with a DOTween tween when isTouchScale is on, and releasing snaps
 * it back. With isSupportLongTap on, FixedUpdate counts down while the button is held and fires
 * long_tap_event once when the countdown reaches zero. showSelectStatus swaps between the selected
 * and unselected images.
 */
using BDFramework.ResourceMgr;
using DG.Tweening;
using Game.GameCore;
using Game.GameLib;
using ILRuntime.Runtime.Intepreter;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Code.Game.Lib
{
    public class GameButton : MonoBehaviour, IPointerClickHandler,IPointerDownHandler,IPointerUpHandler
    {
        /// <summary>
        /// 游戏事件
        /// </summary>
        public string game_event;
        /// <summary>
        /// 游戏扩展事件参数
        /// </summary>
        public string game_event_param;
        /// <summary>
        /// 缩放效果
        /// </summary>
        public bool isTouchScale = true;
        public string audio_name = "";

        /// <summary>
        /// 长按事件
        /// </summary>
        public string long_tap_event = "";
        /// <summary>
        /// True between pointer down and pointer up; it gates the long-press countdown in
        /// FixedUpdate.
        /// </summary>
        private bool isTap = false;
        /// <summary>
        ///支持长按
        /// </summary>
        public bool isSupportLongTap = false;
        /// <summary>
        /// Configured press duration, copied from long_tap_second in Awake; long_tap_second then
        /// serves as the running countdown and is refilled from this value on every press and
        /// release.
        /// </summary>
        private float _long_tap_second= 1.0f;
        public float long_tap_second = 1.0f;

        /// <summary>
        /// 是否选择
        /// </summary>
        public bool isSelect = false;
        /// <summary>
        /// 非选择功能
        /// </summary>
        public Image unSelectButton;
        /// <summary>
        /// 选择功能
        /// </summary>
        public Image selectedButton;
        void Start()
        {
        }

        private void Awake()
        {
            _long_tap_second = long_tap_second;
        }

        /// <summary>
        /// 显示选择状态
        /// </summary>
        /// <param name="isSelect"></param>
        public void showSelectStatus(bool isSelect = true)
        {
            // The swap runs only when unSelectButton is set, and it then expects selectedButton to
            // be set as well.
            if (unSelectButton != null)
            {
                if (isSelect)
                {
                    selectedButton.gameObject.SetActive(true);
                    unSelectButton.gameObject.SetActive(false);
                }
                else
                {
                    selectedButton.gameObject.SetActive(false);
                    unSelectButton.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 设置灰色
        /// </summary>
        public void setGray()
        {
        }
        public void unGray()
        {
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            // The before and after hooks carry the button's event name even when it is empty, so
            // their listeners see every click.
            GameEventManager.DispatchEvent("all_game_button_event_before",game_event);
            if (game_event != "")
            {
                 GameEventManager.DispatchEvent(game_event, game_event_param);
            }
            GameEventManager.DispatchEvent("all_game_button_event_after",game_event);
        }
        void FixedUpdate()
        {
            if (isSupportLongTap)
            {
                if (isTap)
                {
                    // -1 marks that the long tap already fired during this press, so the event
                    // goes out once; OnPointerDown refills the countdown. Example: 1.0 s with 0.02
                    // s fixed steps fires on the 50th step.
                    if (long_tap_second != -1)
                    {
                        long_tap_second -= Time.deltaTime;
                        if (long_tap_second <= 0)
                        {
                            long_tap_second = -1;
                            GameEventManager.DispatchEvent(long_tap_event,null);
                        }
                    }
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            isTap = true;
            long_tap_second = _long_tap_second;
            // Resetting the scale first makes a new press tween from 1 to 1.2, even if an earlier
            // tween was interrupted.
            this.transform.localScale = Vector3.one;
            if (isTouchScale)
            {
                this.transform.DOScale(new Vector3(1.2f,1.2f,1.2f),0.2f);
            }
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            isTap = false;
            long_tap_second = _long_tap_second;
            if (isTouchScale)
            {
                // Pausing the tween keeps it from overwriting the reset scale on later frames.
                this.transform.DOPause();
                this.transform.localScale = Vector3.one;
            }
        }
    }
}
