/*
 * Result screen shown after a run, with distance, gold reward, a new-best flag and an ad button.
 * Its fields are filled from RankModel and UserModel when the screen opens. Clicking the ad runs
 * the platform ad on Android, while any other OS goes straight to play_ad_finish_and_close. That
 * event asks UserModel to check the reward and then doubles the displayed gold. The remaining
 * buttons reopen the main view.
 */
using Code.Game.Lib;
using Game;
using Game.GameLib;
using Code.Module.Lib;
using Code.Module.Model;
using UnityEngine.UI;
using UnityEngine;
using BDFramework.UI;
using Game.GameCore;
using BDFramework;
using BDFramework.UFlux;

namespace Code.Module.View
{
	[UIAttribute((int)WinEnum.Game_GameUI_Result, //
		"Windows/Game/GameResultView")]
	public class GameResultView : BaseView 
	{
		[TransformPath("bg/newScoreFlag")]
		private Image newScoreFlag;
		[TransformPath("bg/distance")]
		private GameNumberChanger distance;
		[TransformPath("bg/reward_gold")]
		private GameNumberChanger reward_gold;
        [TransformPath("bg/btn_ad")]
        private GameButton btn_ad;

        public GameResultView(string path): base(path)
		{
		}
		override public void Init()
		{
			base.Init();
			this.initView ();
			this.initEvent ();
		}

		private void initView()
		{
            // The flag shows only when is_new_score is exactly 1; any other value, including 0,
            // hides it.
            if (RankModel.getInstance().Data.is_new_score == 1) {
                newScoreFlag.gameObject.SetActive(true);
            }
            else {
                newScoreFlag.gameObject.SetActive(false);
            }

			distance.setVal (UserModel.getInstance().Data.last_score, false, "", "米");
            // Gold reward uses last_score with an "x" prefix, so a run of 120 displays x120 while
            // distance displays 120米.
            reward_gold.setVal(UserModel.getInstance().Data.last_score, false, "x", "");
		}
		private void initEvent()
		{
			this.AddEventListener ("CLICK_TO_AD_VIDEO", CLICK_TO_AD_VIDEO);
			this.AddEventListener ("BACK_TO_MAIN_VIEW", BACK_TO_MAIN_VIEW);
			this.AddEventListener ("CLICK_TO_PLAY_AGAIN", CLICK_TO_PLAY_AGAIN);
			this.AddEventListener ("play_ad_finish_and_close", play_ad_finish_and_close);
		}
		private void play_ad_finish_and_close(object obj)
		{
            UserModel.getInstance().API_REWARD_AD_CHECK(()=> {
                ModuleManager.CLoseModule(WinEnum.GameModalView);
                ModuleManager.getInstance().showPromptMsg("领取奖励成功");

                // Doubles only the displayed reward, from last_score; a score of 120 now shows
                // x240.
                reward_gold.setVal(UserModel.getInstance().Data.last_score * 2, false, "x", "");
            });

		}
		private void CLICK_TO_PLAY_AGAIN(object obj)
		{
            ModuleManager.CLoseModule(WinEnum.Game_GameUI_Result);
			ModuleManager.OpenModule (WinEnum.Game_Main_View);
		}
		private void CLICK_TO_AD_VIDEO(object obj)
		{
			// On Android the modal blocks input while the ad plays and play_ad carries the user
			// id. Any other OS skips the ad and dispatches the finish event that this view handles
			// itself.
			switch (GameConfig.GAME_OS) {
			case "android":
				ModuleManager.OpenModule (WinEnum.GameModalView);
                GameEventManager.DispatchEvent("play_ad", UserModel.getInstance().Data.user_id);
                break;
			default:
				GameEventManager.DispatchEvent ("play_ad_finish_and_close", null);
				break;
			}
            // The ad button is hidden after the first click whatever the outcome, so the double
            // reward can be requested once per opening of the screen.
            btn_ad.gameObject.SetActive(false);
        }
		private void BACK_TO_MAIN_VIEW(object obj)
		{
			Debug.Log ("BACK_TO_MAIN_VIEW");
			ModuleManager.OpenModule (WinEnum.Game_Main_View);
		}
	}
}
