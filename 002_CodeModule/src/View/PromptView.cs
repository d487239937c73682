/*
 * Global prompt layer, registered under the raw id 901, with two channels. SHOW_PROMPT_DESC shows
 * a centred message that fades and then hides. A newer prompt kills the running sequence.
 * SHOW_FLOAT_DESC queues messages, and FixedUpdate starts a scrolling copy of the head message
 * only when none is running. The copy's tween end callback destroys it and drops the head of the
 * queue.
 */
using System.Collections.Generic;


using DG.Tweening;
using Game.GameLib;
using Code.Module.Lib;
using Code.Module.Model;
using Game.Lib;
using Game;
using Game.GameCore;
using UnityEngine.UI;
using UnityEngine;
using BDFramework;
using BDFramework.UI;
using BDFramework.UFlux;

namespace Code.Module.View
{
	[UIAttribute(901, //
		"Windows/Public/PromptView")]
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

		// 飘图层动画
		private DG.Tweening.Sequence seq;

		/// <summary>
		/// Counts running float animations. It is 0 when idle and goes to 1 while a message
		/// scrolls, which limits scrolling to one message at a time.
		/// </summary>
		private float float_index = 0;
		private float float_text_start_pos_x = 500;
		/// <summary>
		/// FIFO queue whose first entry is the message now scrolling; it is removed only when that
		/// scroll ends.
		/// </summary>
		private List<string> floatMsgList = new List<string>();

		public PromptView (string path): base(path)
		{
		}

		override public void Init ()
		{
			Debug.Log ("init prompt view@@@@@@@@@@@@@@@@@@@@@");
			base.Init ();

			this.initEvent ();
			this.initView ();
		}
		private void initEvent()  
		{
			this.AddEventListener("SHOW_PROMPT_DESC", SHOW_PROMPT_DESC);
            this.AddEventListener("SHOW_FLOAT_DESC", SHOW_FLOAT_DESC);
        }

		private void initView()
		{
			client_prompt_border.gameObject.SetActive (false);
			float_game_msg_border.gameObject.SetActive (false);
		}

		// 销毁动画
		override public void Destroy()
		{
			base.Destroy ();
			// Pauses tweens targeting the prompt border; the float message tweens are not paused
			// here.
			client_prompt_border.DOPause ();
		}
			
		/// <summary>
		/// 飘字
		/// </summary>
		/// <param name="obj">Desc.</param>
		public void SHOW_FLOAT_DESC(object obj)
		{
			string desc = obj as string;
			floatMsgList.Add (desc);
		}

		override public void FixedUpdate()
		{
			base.FixedUpdate ();

			// float_index is raised before the scroll starts, so later ticks skip until the end
			// callback lowers it back to 0.
			if (this.float_index == 0 && this.floatMsgList.Count > 0) {
				this.float_index++;
				// Reads the head without removing it; removal happens in the tween callback.
				this.autoRunFloatText (this.floatMsgList[0]);	
			}

		}

		/// <summary>
		/// 自动运行飘字程序
		/// </summary>
		/// <param name="desc">Desc.</param>
		private void autoRunFloatText(string desc)
		{
			this.float_game_msg_border.gameObject.SetActive (true);
			// Sets the template's text so preferredWidth below measures this message.
			this.float_game_msg_desc.text = desc + "";

			// A clone does the moving while the template stays put as the start position and size
			// reference.
			Text newFloatMsgDesc= GameObject.Instantiate(this.float_game_msg_desc);

			//1.1 初始络
			newFloatMsgDesc.transform.SetParent (this.float_game_msg_desc.transform.parent);
			newFloatMsgDesc.transform.localPosition = this.float_game_msg_desc.transform.localPosition;
			newFloatMsgDesc.transform.localScale = this.float_game_msg_desc.transform.localScale;


			Vector3 p = this.float_game_msg_desc.transform.localPosition;
			// The end point moves left by 500 plus the text width. For example, p.x 0 and a width
			// of 300 give an end x of -800, so the whole text leaves view.
			Vector3 end = new Vector3 (p.x - this.float_text_start_pos_x - this.float_game_msg_desc.preferredWidth, p.y, p.z);

			Sequence seq = DOTween.Sequence ();
			// The scroll takes 6 seconds no matter how long the text is.
			seq.Append(newFloatMsgDesc.transform.DOLocalMove(end, 6));
            seq.AppendCallback ((()=> {

				newFloatMsgDesc.gameObject.SetActive (false);
				GameObject.Destroy (newFloatMsgDesc.gameObject);

				// The border is hidden once no scroll is left running.
				this.float_index--;
				if (this.float_index <= 0) {
					this.float_game_msg_border.gameObject.SetActive (false);
				}
				if (this.floatMsgList.Count > 0) {
					this.floatMsgList.RemoveAt (0);
				}
			}));
		}

		private void SHOW_PROMPT_DESC(object obj)
		{
			// A payload that is not a string sets the text to null.
			string desc = obj as string;
			client_prompt_desc.text = desc;

			// A new prompt kills the running sequence so its end callback cannot hide the new
			// message early.
			if (this.seq != null) {
				this.client_prompt_border.DOPause ();
				this.seq.Kill ();
			}
			this.seq = DOTween.Sequence ();
            // The border fades to full in 0.1s, holds for 0.8s and fades to 0.1 over 0.5s, then
            // hides, about 1.4s in all.
            seq.Append (client_prompt_border.DOFade(1, 0.1f));
            seq.Append(client_prompt_border.DOFade (1, 0.8f));
            seq.Append(client_prompt_border.DOFade(0.1f, 0.5f));
			seq.AppendCallback (()=>{
				this.client_prompt_border.gameObject.SetActive(false);
			});

            // The border is shown only after the new sequence is built.
            client_prompt_border.gameObject.SetActive(true);
        }
	}
}
