/*
 * Shows two kinds of message: a centred prompt that fades out and hides, and a float message that
 * scrolls a copy of its text to the left. Prompt text arrives through SHOW_PROMPT_DESC and
 * replaces any prompt still running. Float texts wait in floatMsgList. FixedUpdate starts the head
 * of the queue only when no float is running, and the end callback removes that head so a later
 * update starts the next one.
 */
using Code.Module.Lib;
using BDFramework.UFlux;
using BDFramework.UI;
using DG.Tweening;
using Game.GameCore;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

namespace Code.Module.View
{
    /// <summary>
    /// 提示页
    /// </summary>
    [UI((int)WinEnum.PromptView, "Windows/Public/PromptView")]
    public class PromptView : BaseView
    {
        [TransformPath("client_prompt_border")]
        private Image client_prompt_border;
        [TransformPath("client_prompt_border/desc")]
        private Text client_prompt_desc;
        [TransformPath("float_game_msg_border")]
        private Image float_game_msg_border;
        [TransformPath("float_game_msg_border/Scroll View/Viewport/Content/desc")]
        private Text float_game_msg_desc;
        /// <summary>
        /// Holds the latest prompt sequence, so a new prompt can kill the earlier one before
        /// starting its own.
        /// </summary>
        private Sequence seq;
        /// <summary>
        /// Number of float animations running, used as a busy flag: it goes from 0 to 1 when one
        /// starts and back to 0 in its end callback.
        /// </summary>
        private float float_index = 0;
        /// <summary>
        /// Extra distance, beyond the text width, that each float copy travels to the left.
        /// </summary>
        private float float_text_start_pos_x = 500f;
        /// <summary>
        /// Messages waiting to scroll; index 0 is the one running or the next to run.
        /// </summary>
        private List<string> floatMsgList = new List<string>();
        public PromptView(string path) : base(path)
        {
        }
        public override void Init()
        {
            Debug.Log("init prompt view@@@@@@@@@@@@@@@@@@@@@");
            base.Init();
            initEvent();
            initView();
        }
        private void initEvent()
        {
            AddEventListener("SHOW_PROMPT_DESC", SHOW_PROMPT_DESC);
            AddEventListener("SHOW_FLOAT_DESC", SHOW_FLOAT_DESC);
        }
        private void initView()
        {
            client_prompt_border.gameObject.SetActive(false);
            float_game_msg_border.gameObject.SetActive(false);
        }
        public override void Destroy()
        {
            base.Destroy();
            client_prompt_border.DOPause();
        }
        public void SHOW_FLOAT_DESC(object obj)
        {
            // A null or non-string payload is queued as null and later shown as empty text.
            string desc = obj as string;
            floatMsgList.Add(desc);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Example: with three messages queued, the first starts and float_index becomes 1
            // while the others wait. After 6 s its copy is destroyed, index 0 is removed and
            // float_index returns to 0, so the next update starts the second.
            if(float_index==0 && floatMsgList.Count>0)
            {
                float_index++;
                autoRunFloatText(floatMsgList[0]);
            }

        }
        private void autoRunFloatText(string desc)
        {
            float_game_msg_border.gameObject.SetActive(true);
            float_game_msg_desc.text = desc==null ? "":desc;

            // The copy is animated while the original stays at the start position as a template
            // that holds the same text.
            Text newFloatMsgDesc = GameObject.Instantiate(float_game_msg_desc);

            newFloatMsgDesc.transform.SetParent(float_game_msg_desc.transform.parent);
            newFloatMsgDesc.transform.localPosition = float_game_msg_desc.transform.localPosition;
            newFloatMsgDesc.transform.localScale = float_game_msg_desc.transform.localScale;

            Vector3 origin = float_game_msg_desc.transform.localPosition;
            // Target x is the start minus 500 minus the text width; for example, from x 0 with a
            // width of 300, the copy moves to -800 over 6 s.
            Vector3 target = new Vector3(origin.x - float_text_start_pos_x - float_game_msg_desc.preferredWidth, origin.y, origin.z);

            Sequence sequence = DOTween.Sequence();
            sequence.Append(newFloatMsgDesc.transform.DOLocalMove(target, 6f));

            sequence.AppendCallback(() => {
                newFloatMsgDesc.gameObject.SetActive(false);
                GameObject.Destroy(newFloatMsgDesc.gameObject);
                float_index--;
                // The border hides only when no float is running; the next queued message shows it
                // again.
                if (float_index <= 0)
                {
                    float_game_msg_border.gameObject.SetActive(false);
                }
                if(floatMsgList.Count>0)
                {
                    floatMsgList.RemoveAt(0);
                }

            });
        }

        private void SHOW_PROMPT_DESC(object obj)
        {
            string desc = obj as string;
            client_prompt_desc.text = desc;
            // Killing the old sequence stops its final callback from hiding the border during the
            // new prompt.
            if (seq != null)
            {
                // Pausing the border's tweens and killing the old sequence ensures that its fade
                // and hide steps cannot act on the new prompt.
                client_prompt_border.DOPause();
                seq.Kill();
            }
            seq = DOTween.Sequence();
            // Fades in over 0.1 s, holds at full for 0.8 s, fades to 0.1 over 0.5 s and then
            // hides, about 1.4 s in all.
            seq.Append(client_prompt_border.DOFade(1f,0.1f));
            seq.Append(client_prompt_border.DOFade(1f, 0.8f));
            seq.Append(client_prompt_border.DOFade(0.1f, 0.5f));
            seq.AppendCallback(() => {
                client_prompt_border.gameObject.SetActive(false);
            });
            // The border is activated after the sequence is built, so a hidden border reappears
            // for each new prompt.
            client_prompt_border.gameObject.SetActive(true);
        }
    }
}
