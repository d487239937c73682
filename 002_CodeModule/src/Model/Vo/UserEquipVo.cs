using Code.Module.Lib.Core;
using Game.GameCore;
using LitJson;

namespace Code.Module.Model.Vo
{
    /// <summary>
    /// Property names must match the JSON keys. Int fields accept decimal text, which is truncated.
    /// </summary>
    public class UserEquipVo : BaseVo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public  int user_id { get; set; }
        /// <summary>
        /// 冷却强化等级
        /// </summary>
        public  int level_cooltime { get; set; }
        /// <summary>
        /// 冷却强化累计花费金额
        /// </summary>
        public  int cooltime_spend_amount { get; set; }
        /// <summary>
        /// 超飞强化等级
        /// </summary>
        public  int level_superfly { get; set; }
        /// <summary>
        /// 超飞强化速度增加量
        /// </summary>
        public  int superlay_speed_amount { get; set; }
        /// <summary>
        /// 弹射初始速度
        /// </summary>
        public  int rocket_init_power { get; set; }
        /// <summary>
        /// The base value for currSuperflyVal, raised 1% per superfly level.
        /// </summary>
        public  int rocket_init_light { get; set; }
        /// <summary>
        /// 火箭每秒冲刺
        /// </summary>
        public float rocket_power_add { get; set; }
    }
}
