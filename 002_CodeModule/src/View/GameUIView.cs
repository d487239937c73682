/*
 * In-game HUD that shows the player's name, gold and avatar, the current score, the rocket power
 * bar and the game-over panel. On its first FixedUpdate it pushes the StrongModel upgrade values
 * out as events. Later events update the score, the power bar and panel visibility. ROCKET_COOLING
 * marks the rocket as out of energy, shows a prompt and then ends the game through
 * Player.Instance.GameOver(false).
 */
using Code.Lib;
using Game.Lib;
using Game.GameLib;
using Code.Module.Lib;
using Code.Module.Model;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using BDFramework.UI;
using Game.GameCore;
using BDFramework.UFlux;

namespace Code.Module.View
{
	[UIAttribute((int)WinEnum.GameUI_View, //
		"Windows/Game/GameUIView")]
	public class GameUIView : BaseView 
	{
		[TransformPath("avatar/user_name")]
		private Text user_name;
		[TransformPath("gold_border/Text")]
		private Text user_gold;
		[TransformPath("best")] 
		private Text best;

		// 最高分
		[TransformPath("BestScore")]
		private Text BestScore;
		// 当前分数
		[TransformPath("CurrentScore")]
		private Text CurrentScore;
		// 游戏结束面板
		[TransformPath("GameOverPanel")]
		private RectTransform GameOverPanel;
		[TransformPath("PowerSlider")]
		private Slider PowerSlider;
		[TransformPath("avatar")]
		private Image avatar;

		// 刷新初使数值
		private bool isUpdateDispathEvent = false;
		// 冰跟随火箭
		private bool isIceFllowRocket = false;
		// 当前体力状态
		private int curr_type = 0;

		public GameUIView (string path):  base(path)
		{ }

		override public void Init ()
		{
			base.Init ();
			this.initView ();
			this.initEvent ();

			// 加载头像
			if (UserModel.getInstance ().Data.head_url != "") {
				Functions.loadWWWImage (avatar, UserModel.getInstance ().Data.head_url);
			}
		}

		private void initView ()  
		{
			BestScore.color = Color.white;
			CurrentScore.color = Color.white;

			PowerSlider.value = 1;

			AddEventListener ("ROCKET_COOLING", ROCKET_COOLING);
			UPDATE_USER ();
		}

		override public void FixedUpdate ()
		{
			base.FixedUpdate ();

			// 只初始化一次
			if(!this.isUpdateDispathEvent){
				this.isUpdateDispathEvent = true;

				GameEventManager.DispatchEvent ("update_init_light_val", StrongModel.getInstance().currSuperflyVal ());
				GameEventManager.DispatchEvent ("update_init_rocket_power_val", StrongModel.getInstance().currCoolVal ());
                GameEventManager.DispatchEvent ("update_rocket_power_add", StrongModel.getInstance().data.rocket_power_add);

            } 
		}

		private void UPDATE_USER(object obj = null)
		{
			// 更新钱
			user_name.text = UserModel.getInstance ().Data.user_name;
			user_gold.text = UserModel.getInstance ().Data.gold + "";
		}


		protected override void GAME_FixedUpdate (object obj)
		{
			base.GAME_FixedUpdate (obj);
			if (this.isIceFllowRocket) {
				Functions.WorldToUI (Camera.main,
					                     Player.Instance.transform.position
				                     );
			}
		}

		/// <summary>
		/// Sets isIceFllowRocket, which GAME_FixedUpdate checks each tick, then schedules the game
		/// over through Functions.doTweenDelay with 0.8f.
		/// </summary>
		private void ROCKET_COOLING (object obj)
		{
			this.isIceFllowRocket = true;
			ModuleManager.getInstance ().showPromptMsg ("能源耗尽");

			Functions.doTweenDelay (0.8f, 0, ()=> {
				Player.Instance.GameOver (false);
			});
		}
		private void initEvent ()
		{
			this.AddEventListener ("I_UpdatecurrentScoreText", I_UpdatecurrentScoreText);
			this.AddEventListener ("I_showGameOverPanel", I_showGameOverPanel);
			this.AddEventListener ("RESTART_GAME", RESTART_GAME);
			this.AddEventListener ("GAME_START", GAME_START);
			this.AddEventListener ("UPDATE_ROCKET_POWER", UPDATE_ROCKET_POWER);
		}
		private void UPDATE_ROCKET_POWER(object obj)
		{
			// Looks up the fill Image on every call; it relies on the slider keeping the default
			// "Fill Area/Fill" child names.
			Image fill = PowerSlider.transform.Find ("Fill Area").transform.Find ("Fill").GetComponent<Image>();

			// The payload is read through its string form, so a value that does not parse as a
			// float throws here.
			float value = float.Parse (obj.ToString ());
			int tmp_type = 1;
			// Three bar tiers: 0.5 or more is 1, one third or less is 3, otherwise 2. For example,
			// 0.4 gives tier 2 and 0.2 gives tier 3.
			if (value >= 0.5f) {
				tmp_type = 1;
			} else if (value <= 0.33333334f) {
				tmp_type = 3;
			} else {
				tmp_type = 2;
			}
			// The sprite is swapped only when the tier changes, while the slider value updates on
			// every event.
			if (this.curr_type != tmp_type) {
				this.curr_type = tmp_type;
				fill.sprite = GameResourceManager.getPowerBarSprite (tmp_type);
			}
			PowerSlider.value = value;

		}
		private void GAME_START(object obj)
		{
			BestScore.gameObject.SetActive (false);
			best.gameObject.SetActive (false);
		}
		private void RESTART_GAME(object obj)
		{
			ModuleManager.OpenModule (WinEnum.Game_Main_View);
		}
		private void I_showGameOverPanel(object obj)
		{
			GameOverPanel.gameObject.SetActive (true);
		}
		private void I_UpdatecurrentScoreText(object obj)
		{
            // The score is stored in UserModel before it is shown; a non-integer payload throws
            // before either happens.
            int score = int.Parse (obj.ToString ());
            UserModel.getInstance ().updateCurrScore (score);
            
			CurrentScore.text = int.Parse (obj.ToString ())  + "";
		}
	}
}
