/*
 * Holds string constants used as event names for GameEventManager, so that dispatchers and
 * listeners refer to the same spelling of each event.
 */
namespace Code.Module
{
    public class GameEvent
    {
        public static string GAME_CLOSE_OTHER_MODULE = "GAME_CLOSE_OTHER_MODULE";
        public static string GAME_FixedUpdate = "GAME_FixedUpdate";
        
        public static string SHOW_FLOAT_DESC = "SHOW_FLOAT_DESC";
        public static string SHOW_PROMPT_DESC = "SHOW_PROMPT_DESC";

        public static string ONCE_DATA_UPDATE_FINISh = "ONCE_DATA_UPDATE_FINISh";
        public static string CLOSE_GAME_MODAL = "CLOSE_GAME_MODAL";

    }
}
