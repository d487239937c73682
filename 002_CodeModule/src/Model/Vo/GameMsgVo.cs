/*
 * Message record filled by BaseVo.initData. Property names must match the JSON keys exactly. msg
 * is the text GameMsgModel shows as a floating message.
 */
using Code.Module.Lib.Core;

namespace Code.Module.Model.Vo
{
    public class GameMsgVo : BaseVo
    {
        public long id { get; set; }
        public long sender_id { get; set; }
        public string msg { get; set; }
        public long avatar { get; set; }
        public long avatar_border { get; set; }
        public string talk_type { get; set; }
        public string create_time { get; set; }
        public string create_date { get; set; }
        public string head_url { get; set; }
        public string user_name { get; set; }
    }
}
