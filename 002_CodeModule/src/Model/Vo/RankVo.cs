/*
 * Ranking row filled from JSON by name. order decides its use: zero or less is the player's own
 * entry, and 1 to 3 get a medal image.
 */
using Code.Module.Lib.Core;

namespace Code.Module.Model.Vo
{
    public class RankVo : BaseVo
    {
         public  long user_id { get; set; }
         public  string user_name { get; set; }
         public  string time_key { get; set; }
         public  string icon { get; set; }
         public  long score { get; set; }
         public  string before_user_name { get; set; }
         public  int is_new_score { get; set; }
         public  int order { get; set; }
    }
}
