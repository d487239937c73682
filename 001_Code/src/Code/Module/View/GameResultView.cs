/*
 * Shows the outcome of a finished run: a new-score flag taken from the rank model, and the last
 * score shown both as distance and as gold reward. On android the ad button opens the modal and
 * dispatches play_ad with the user id; on other platforms it dispatches the finish event at once.
 * The finish handler asks UserModel to check the reward, and its callback closes the modal, shows
 * a prompt and doubles the displayed reward. The other buttons lead back to the main view.
 */
using Code.Game.Lib;
using Code.Lib;
using Code.Module.Lib;
using Code.Module.Lib.Core;
using Code.Module.Model;
using BDFramework.UFlux;
using BDFramework.UI;
using Game;
using Game.GameCore;
using Game.GameLib;
using UnityEngine;

using UnityEngine.UI;
namespace Code.Module.View
{
    /// <summary>
    /// 游戏 
    /// </summary>
    [UI((int)WinEnum.Game_GameUI_Result, "Windows/Game/GameResultView")]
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
        public GameResultView(string path) : base(path)
        {
        }
        public override void Init()
        {
            base.Init();
            initView();
            initEvent();
        }
        private void initView()
        {
            // Any value other than 1 hides the flag.
            if(RankModel.getInstance().Data.is_new_score == 1)
            {
                newScoreFlag.gameObject.SetActive(true);
            }
            else
            {
                newScoreFlag.gameObject.SetActive(false);
            }

            distance.setVal(UserModel.getInstance().Data.last_score, false, "", "米");
            // Gold uses the same last_score as the distance, so a score of 120 shows 120 for both.
            reward_gold.setVal(UserModel.getInstance().Data.last_score, false, "x");
        }
        
        private void initEvent()
        {
            AddEventListener("CLICK_TO_AD_VIDEO", CLICK_TO_AD_VIDEO);
            AddEventListener("BACK_TO_MAIN_VIEW", BACK_TO_MAIN_VIEW);
            AddEventListener("CLICK_TO_PLAY_AGAIN", CLICK_TO_PLAY_AGAIN);
            AddEventListener("play_ad_finish_and_close", play_ad_finish_and_close);
        }

        private void play_ad_finish_and_close(object obj)
        {
            UserModel.getInstance().API_REWARD_AD_CHECK(()=>{

                ModuleManager.CLoseModule(WinEnum.GameModalView);
                //领取成功
                ModuleManager.getInstance().showPromptMsg("领取奖励成功");
                // The display becomes twice last_score, for example 120 becomes 240.
                reward_gold.setVal(UserModel.getInstance().Data.last_score * 2, false, "x");
         }
            );
        }

        private void CLICK_TO_PLAY_AGAIN(object obj)
        {
            // Play again closes the result window and returns to the main view, not straight into
            // a new run.
            ModuleManager.CLoseModule(WinEnum.Game_GameUI_Result);
            ModuleManager.OpenModule(WinEnum.Game_Main_View);
        }

        private void CLICK_TO_AD_VIDEO(object obj)
        {
            // Only "android" goes through the modal and the play_ad event; any other GAME_OS value
            // runs the finish handler straight away.
            string plat = GameConfig.GAME_OS;
            switch(plat)
            {
                case "android":
                    ModuleManager.OpenModule(WinEnum.GameModalView);
                    GameEventManager.DispatchEvent("play_ad", UserModel.getInstance().Data.user_id);
                    break;
                default:
                    //其他平台直接领取
                    GameEventManager.DispatchEvent("play_ad_finish_and_close");
                    break;
            }
            
            // The button is hidden after one tap on either path, so it can be used once per result
            // window.
            btn_ad.gameObject.SetActive(false);
        }

        private void BACK_TO_MAIN_VIEW(object obj)
        {
            Debug.Log("BACK_TO_MAIN_VIEW");
            // Unlike play again, this handler leaves the result window open.
            ModuleManager.OpenModule(WinEnum.Game_Main_View);
        }
    }
}
