/*
 * Session record filled from JSON. login_token and user_id are the fields BaseModel attaches to
 * outgoing requests.
 */
using Code.Module.Lib.Core;
using GameMain.Core;

namespace Code.Module.Model.Vo
{
    public class UserSessionVo : BaseVo
    {
        public long up_time { get; set; }
        public string open_date { get; set; }
        public string login_token { get; set; }
        public long user_id { get; set; }
        public string user_name { get; set; }
    }
}
