using BDFramework.UI;
using Code.Module;

namespace Game
{
    /// <summary>
    /// The hotfix module's entry: the launcher calls Start once the version settings are in.
    /// </summary>
    public class HotfixGameStart
    {
        public static bool IsAwake;

        public static void Start()
        {
            IsAwake = true;
            ModuleManager.OpenModule(WinEnum.Game_Login_View);
        }
    }
}
