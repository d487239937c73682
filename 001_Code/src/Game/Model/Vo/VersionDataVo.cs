/*
 * Holds the parsed version settings: result code, game and resource server addresses, environment
 * and message.
 */
using Code.Game.Lib;

namespace Game.Model.Vo {
	public class VersionDataVo : MainBaseVo<VersionDataVo> {
	    public int Code { get; set; }
	    public string GameServer { get; set; }
	    public string ResServer { get; set; }
	    public string Env { get; set; }
	    public string Msg { get; set; }
    }
}
