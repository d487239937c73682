/*
 * The in-game HUD: it shows the user name, gold, avatar and current score, and drives the power
 * slider from UPDATE_ROCKET_POWER events. On its first fixed update it dispatches the starting
 * light, power and power-add values from StrongModel a single time. When ROCKET_COOLING arrives it
 * shows a prompt and ends the game after a short delay. Each score event is passed to UserModel
 * and also written to the score text.
 */
using Code.Lib;
using Code.Module.Lib;
using Code.Module.Lib.Core;
using Code.Module.Model;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using Game.GameLib;
using Game.Lib;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Module.View
{
    /// <summary>
    /// 游戏 
    /// </summary>
    [UI((int)WinEnum.GameUI_View, "Windows/Game/GameUIView")]
    public class GameUIView : BaseView
    {
        [TransformPath("avatar/user_name")]
        private Text user_name;
        [TransformPath("gold_border/Text")]
        private Text user_gold;
        [TransformPath("best")]
        private Text best;
        [TransformPath("BestScore")]
        private Text BestScore;
        [TransformPath("CurrentScore")]
        private Text CurrentScore;
        [TransformPath("GameOverPanel")]
        private RectTransform GameOverPanel;
        [TransformPath("PowerSlider")]
        private Slider PowerSlider;
        [TransformPath("avatar")]
        private Image avatar;

        /// <summary>
        /// Guards the one-time dispatch in FixedUpdate; it is never reset, so the values go out
        /// once per view instance.
        /// </summary>
        private bool isUpdateDispathEvent = false;
        /// <summary>
        /// Set by ROCKET_COOLING and never cleared here; while it is true, each game fixed update
        /// converts the player position to UI space.
        /// </summary>
        private bool isIceFllowRocket;
        /// <summary>
        /// Last bar tier applied: 1 is high, 2 is middle, 3 is low. Starting at 0 makes the first
        /// event always set a sprite.
        /// </summary>
        private int curr_type = 0;
        public GameUIView(string path) : base(path)
        {
        }
        public override void Init()
        {
            base.Init();
            initView();
            initEvent();
            // An empty head_url skips loading, leaving the avatar image unchanged.
            if (UserModel.getInstance().Data.head_url != "")
            {
                Functions.loadWWWImage(avatar, UserModel.getInstance().Data.head_url);
            }

        }
        private void initView()
        {
            BestScore.color = Color.white;
            CurrentScore.color = Color.white;
            // The bar starts full at 1, which falls in tier 1.
            PowerSlider.value = 1;

            AddEventListener("ROCKET_COOLING", ROCKET_COOLING);

            UPDATE_USER();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if(isUpdateDispathEvent==false)
            {
                isUpdateDispathEvent = true;
                GameEventManager.DispatchEvent("update_init_light_val",StrongModel.getInstance().currSuperflyVal());
                GameEventManager.DispatchEvent("update_init_rocket_power_val", StrongModel.getInstance().currCoolVal());

                GameEventManager.DispatchEvent("update_rocket_power_add", StrongModel.getInstance().data.rocket_power_add);
            }
        }

        private void UPDATE_USER(object obj=null)
        {
            user_name.text = UserModel.getInstance().Data.user_name;
            user_gold.text = "" + UserModel.getInstance().Data.gold;
        }

        protected override void GAME_FixedUpdate(object obj)
        {
            base.GAME_FixedUpdate(obj);
            if (isIceFllowRocket)
            {
                Functions.WorldToUI(Camera.main, Player.Instance.transform.position);
            }
        }
        private void ROCKET_COOLING(object obj)
        {
            isIceFllowRocket = true;
            ModuleManager.getInstance().showPromptMsg("能源耗尽");
            // Game over waits 0.8 s so the prompt is visible before Player.GameOver(false) runs.
            Functions.doTweenDelay(0.8f, 0, () => 
            {
                Player.Instance.GameOver(false);
            });
        }
        private void initEvent()
        {
            AddEventListener("I_UpdatecurrentScoreText", I_UpdatecurrentScoreText);
            AddEventListener("I_showGameOverPanel", I_showGameOverPanel);
            AddEventListener("RESTART_GAME", RESTART_GAME);
            AddEventListener("GAME_START", GAME_START);
            AddEventListener("UPDATE_ROCKET_POWER", UPDATE_ROCKET_POWER);
            
        }
        private void UPDATE_ROCKET_POWER(object obj)
        {
            // The fill image is looked up on every event through the slider's "Fill Area" then
            // "Fill" children.
            Image fillImage = ((Slider)PowerSlider).transform.Find("Fill Area").transform.Find("Fill").GetComponent<Image>();
            // The payload is parsed from its string form, so non-numeric text throws
            // FormatException.
            float val = float.Parse(obj.ToString());
            int curr_type = 1;
            // Tiers: val >= 0.5 gives 1, val <= 1/3 gives 3, anything between gives 2. For
            // example, 0.4 gives tier 2 and 0.3 gives tier 3.
            if (val >= 0.5f)
            {
                curr_type = 1;
            }
            else if (val <= ((float)1 / (float)3))
            {
                curr_type = 3;
            }
            else
            {
                curr_type = 2;
            }
            // The sprite is swapped only when the tier changes; within one tier only the slider
            // value moves.
            if (this.curr_type != curr_type)
            {
                this.curr_type = curr_type;
                fillImage.sprite = GameResourceManager.getPowerBarSprite(curr_type);
            }
            PowerSlider.value = val;
        }
        private void GAME_START(object obj)
        {
            // The best-score labels are hidden once a run begins.
            BestScore.gameObject.SetActive(false);
            best.gameObject.SetActive(false);
        }

        private void RESTART_GAME(object obj)
        {
            ModuleManager.OpenModule(WinEnum.Game_Main_View);
        }

        private void I_showGameOverPanel(object obj)
        {
            GameOverPanel.gameObject.SetActive(true);
        }
        private void I_UpdatecurrentScoreText(object obj)
        {
            // The same payload is parsed twice: once for UserModel and once for the text, so both
            // always get the same number.
            int current_score = int.Parse(obj.ToString());
            UserModel.getInstance().updateCurrScore(current_score);
            int currentScore = int.Parse(obj.ToString());
            CurrentScore.text = "" + currentScore;
        }
    }
}
