namespace BDFramework.UI
{
    /// <summary>
    /// Window ids: each view's [UI] id and each ModuleManager key.
    /// </summary>
    public enum WinEnum
    {
        Game_Login_View = 1,
        Game_Main_View = 2,
        Game_View = 3,
        GameUI_View = 4,
        Game_GameUI_Result = 5,
        Game_Rank = 6,
        Game_Strong_View = 7,
        CONFIRM_WINDOW_VIEW = 8,
        HTTP_MODAL_VIEW = 9,
        GameModalView = 10,
        PromptView = 901,
    }
}
