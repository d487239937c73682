/*
 * Player profile filled by name from update_user command data. Other code reads user_id to gate
 * message polling, gold to price upgrades and user_name to remember the login name.
 */
using Code.Module.Lib.Core;

namespace Code.Module.Model.Vo
{
    public class UserVo : BaseVo
    {
         public  long user_id { get; set; }
         public  string user_name { get; set; }
         /// <summary>
         /// StrongModel.isAllowStrong compares upgrade prices against this value.
         /// </summary>
         public  long gold { get; set; }
         public  long diamonds { get; set; }
         public  long red_gold { get; set; }
         public  string platform_uid { get; set; }
         public  string device_type { get; set; }
         public  string device_id { get; set; }
         public  string channel_id { get; set; }
         public  string packet_name { get; set; }
         public  long invote_uid { get; set; }
         public  string head_url { get; set; }
         public  string register_date { get; set; }
        /// <summary>
        /// vip经验
        /// </summary>
        public  long vip_ext { get; set; }
        /// <summary>
        /// vip等级
        /// </summary>
        public  int vip { get; set; }
        /// <summary>
        /// 最后一次奔跑成绩
        /// </summary>
        public  long last_score { get; set; }
    }
}
