/*
 * Upgrade screen for two stats: cool in the PowerRow and superfly in the ShellRow. For each stat
 * it shows the gold needed for the next level, the current level and a percentage equal to that
 * level. An upgrade click first checks StrongModel.isAllowStrong. It then calls the upgrade API
 * and, in the callback, plays an effect and flashes that row's bar. The text itself is refreshed
 * by the UPDATE_USER_EQUIP event, not by the callback.
 */
using DG.Tweening;
using Game.GameLib;
using Code.Module.Lib;
using Code.Module.Model;
using UnityEngine.UI;
using UnityEngine;
using BDFramework.UI;
using BDFramework.UFlux;

namespace Code.Module.View
{
    /// <summary>
    /// 强化界面
    /// </summary>
    [UIAttribute((int)WinEnum.Game_Strong_View, //
      "Windows/Strong/StrongView")]
    public class StrongView : BaseView
    {

        /// <summary>
        /// Success effects: strong_power_succ plays for cool upgrades and strong_equip_succ for
        /// superfly upgrades.
        /// </summary>
        [TransformPath("strong_equip_succ")]
        private PlayEffectComponent strong_equip_succ;
        [TransformPath("strong_power_succ")]
        private PlayEffectComponent strong_power_succ;

        // 冷却时间升级所需金币
        [TransformPath("bg/PowerRow/need_gold")]
        private Text cool_need_gold;
        // 电池升级金币
        [TransformPath("bg/ShellRow/need_gold")]
        private Text superfly_need_gold;

        // 冷却时间当前级别
        [TransformPath("bg/PowerRow/level")]
        private Text cool_level;
        // 电池当前级别
        [TransformPath("bg/ShellRow/level")]
        private Text superfly_level;

        // 当前升级描述
        [TransformPath("bg/PowerRow/current_desc")]
        private Text cooling_current_desc;
        // 电池当前同上
        [TransformPath("bg/ShellRow/current_desc")]
        private Text superfly_current_desc;

        // 冷却进度条
        [TransformPath("bg/PowerRow/bar_bg/bar")]
        private Image power_bar;
        // 电池进度条
        [TransformPath("bg/ShellRow/bar_bg/bar")]
        private Image light_bar;



        public StrongView(string path) : base(path)
        {
        }

        override public void Init()
        {
            base.Init();
            this.initEvent();
            this.initView();
            this.updateViewData();
        }

        private void initView()
        {
            // Bars start at a tenth of their width. After a successful upgrade they end at scale
            // 0, not back at 0.1.
            power_bar.transform.localScale = new Vector3(0.1f, 1, 1);
            light_bar.transform.localScale = new Vector3(0.1f, 1, 1);
        }

        private void updateViewData()
        {
            // 冷却更新升级所需金币
            long level = StrongModel.getInstance().data.level_cooltime;
            // The cost is for the next level, so level 3 shows the price of level 4 from
            // strongNeedGold(4).
            this.cool_need_gold.text = StrongModel.getInstance().strongNeedGold(level + 1) + "金币";
            this.cool_level.text = "第" + level + "级";
            // 电池升级金币
            long level_superfly = StrongModel.getInstance().data.level_superfly;
            this.superfly_need_gold.text = StrongModel.getInstance().strongNeedGold(level_superfly + 1) + "金币";
            this.superfly_level.text = "第" + level_superfly + "级";

            // 当前升级描述
            this.cooling_current_desc.text = "当前扩容提升" + StrongModel.getInstance().data.level_cooltime + "%";
            this.superfly_current_desc.text = "当前冲刺提升" + StrongModel.getInstance().data.level_superfly + "%";
        }

        private void initEvent()
        {
            this.AddEventListener("CLICK_UP_COOLING", CLICK_UP_COOLING);
            this.AddEventListener("CLICK_UP_SUPERFLY", CLICK_UP_SUPERFLY);
            this.AddEventListener("CLICK_TO_CLOSE_STRONG_VIEW", CLICK_TO_CLOSE_STRONG_VIEW);

            // The text fields are rebuilt only when this event arrives; the API callbacks below
            // only play effects.
            this.AddEventListener("UPDATE_USER_EQUIP", UPDATE_USER_EQUIP);
        }
        private void UPDATE_USER_EQUIP(object obj)
        {
            this.updateViewData();
        }
        private void CLICK_TO_CLOSE_STRONG_VIEW(object obj)
        {
            ModuleManager.CLoseModule(WinEnum.Game_Strong_View);
        }
        private void CLICK_UP_COOLING(object obj)
        {
            // Failing the isAllowStrong check shows the not-enough-gold prompt and makes no API
            // call.
            if (StrongModel.getInstance().isAllowStrong("cool"))
            {
                StrongModel.getInstance().API_UpCooling(() =>
                {

                    // playTime is set before show so the effect plays once.
                    strong_power_succ.playTime = 1;
                    strong_power_succ.show();

                    // The bar stretches to full width in 0.25s, then collapses to 0 in 0.1s.
                    var _seq = DOTween.Sequence();
                    _seq.Append(power_bar.transform.DOScaleX(1, 0.25f));
                    _seq.Append(power_bar.transform.DOScaleX(0, 0.1f));
                });
            }
            else
            {
                ModuleManager.getInstance().showPromptMsg("金币不足。");
            }
        }
        private void CLICK_UP_SUPERFLY(object obj)
        {
            // Same flow as cooling, but with the superfly key, API_UpSuperFly, strong_equip_succ
            // and light_bar.
            if (StrongModel.getInstance().isAllowStrong("superfly"))
            {
                StrongModel.getInstance().API_UpSuperFly(() =>
                {
                    strong_equip_succ.playTime = 1;
                    strong_equip_succ.show();

                    var _seq = DOTween.Sequence();
                    _seq.Append(light_bar.transform.DOScaleX(1, 0.25f));
                    _seq.Append(light_bar.transform.DOScaleX(0, 0.1f));
                });
            }
            else
            {
                ModuleManager.getInstance().showPromptMsg("金币不足。");
            }
        }
    }

}
