/*
 * Keeps equipment upgrade levels in one UserEquipVo that UPDATE_USER_EQUIP commands update in
 * place. It prices the next level in gold, checks it against UserModel's gold and derives stat
 * values from level and base stats. The upgrade calls send no fields of their own; new levels come
 * back through the command listener.
 */
using Code.Module.Lib.Core;
using Code.Module.Model.Vo;
using Game.GameCore;
using Game.GameLib;
using static Game.GameLib.SdkCtrl;
using LitJson;
using System;
using System.Collections;

namespace Code.Module.Model
{
    /// <summary>
    /// 强化模型
    /// </summary>
    public class StrongModel : BaseModel<StrongModel>, IBaseModel
    {
        protected string listenKey = "UPDATE_USER_EQUIP";
        public UserEquipVo data;

        /// <summary>
        /// Checks the price of the next level: with level_cooltime 4 the cost is strongNeedGold(5)
        /// = 1000, allowed when gold is at least 1000. Any other type string gives false.
        /// </summary>
        public bool isAllowStrong(string type)
        {
            switch (type)
            {
                case "cool":
                    if (this.strongNeedGold(this.data.level_cooltime + 1) > UserModel.getInstance().Data.gold)
                        return false;
                    break;
                case "superfly":
                    if (this.strongNeedGold(this.data.level_superfly + 1) > UserModel.getInstance().Data.gold)
                        return false;
                    break;
                default:
                    return false;
            }
            return true;
        }

        public float currCoolVal()
        {
            // Each level adds 1% of the base value: level 10 with rocket_init_power 50 gives 0.1 ×
            // 50 + 50 = 55. currSuperflyVal applies the same rule to rocket_init_light.
            return data.level_cooltime / 100f * data.rocket_init_power + data.rocket_init_power;
        }

        public float currSuperflyVal()
        {
            return data.level_superfly / 100f * data.rocket_init_light + data.rocket_init_light;
        }

        public override void initDataVo()
        {
            this.data = new UserEquipVo();
        }

        public void initDataListener()
        {
            this.setDataListen(this.listenKey);
        }

        public override void updateCommandData(JsonData obj)
        {
            // The existing object is updated so holders of data see new values. The event then
            // goes out through GameEventManager for UI listeners, separate from the model key of
            // the same name.
            this.data.initData(obj);
            GameEventManager.DispatchEvent("UPDATE_USER_EQUIP");
        }

        public void API_UpSuperFly(Action cb)
        {
            string url = "Index/Strong/up_super_fly";
            var hashtable = new Hashtable();
            this.request(url, hashtable, () => {
                cb();
            },null,true);
        }


        /// <summary>
        /// Cost grows linearly at 200 gold per level: level 3 costs 600.
        /// </summary>
        public long strongNeedGold(long level)
        {
            return level * 100 * 2;
        }

        public void API_UpCooling(Action cb)
        {
            string url = "Index/Strong/up_cool_time";
            var hashtable = new Hashtable();
            this.request(url, hashtable, () => {
                cb();
            }, null, true);
        }
    }
}
