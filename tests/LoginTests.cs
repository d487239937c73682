/*
 * Plays the login flow through the game process against a fresh server, once in editor mode and
 * once without. Remembering is checked by starting a second game in the first one's working folder
 * while the same server keeps running.
 */
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        /// <summary>J2 + J3: a desktop guest login opens the main window (name, gold, buttons); its gold follows update_user; a later start logs in as the remembered user.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void DesktopGuestLoginIsRemembered(string mode)
        {
            using (var server = new Server())
            {
                // Kept outside the first using so the second run reuses the folder and whatever
                // the first run saved there.
                string workDir;
                using (var game = new Game(server, mode))
                {
                    workDir = game.WorkDir;
                    string s = Play.Login(game);
                    Assert.DoesNotContain("LoginView", s);
                    Assert.Equal("guest1", Play.Text(s, "avatar/user_name"));
                    Assert.Equal("1000", Play.Text(s, "gold_border/Text"));
                    Assert.Contains("btn_start_game [button CLICK_START_GAME]", s);

                    // Each Do sends all its commands before asking for the screen, so the waits
                    // run inside the game before the dump.
                    s = game.Do("click btn_rank", "wait 0.5");
                    Assert.Contains("RankView (Bottom)", s);
                    s = game.Do("click btn_close_rank", "click btn_strong");
                    Assert.Contains("StrongView (Bottom)", s);
                    // Upgrading lowers gold from 1000 to 800, a cost of 200.
                    s = game.Do("click btn_up_superfly", "wait 0.5");
                    Assert.Equal("800", Play.Text(s, "gold_border/Text"));
                }
                // Same server and folder: the 800 below proves the second start got the changed
                // user back rather than a new one at 1000.
                using (var game = new Game(server, mode, workDir))
                {
                    string s = Play.Login(game);
                    Assert.Equal("guest1", Play.Text(s, "avatar/user_name"));
                    Assert.Equal("800", Play.Text(s, "gold_border/Text"));
                }
            }
        }

        /// <summary>J2 on Android: the game modal covers the sign-in through the ShareSDK stand-in, then the WeChat account
        /// logs in; a later start logs in as that account again by its remembered name.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void AndroidSignsInThroughWeChat(string mode)
        {
            using (var server = new Server())
            {
                string workDir;
                // The options join to e.g. "--editor --platform android".
                using (var game = new Game(server, mode + " --platform android"))
                {
                    workDir = game.WorkDir;
                    // Right after the click the modal covers the screen and no main window exists
                    // yet.
                    string s = game.Do("click btn_normal_login");
                    Assert.Contains("GameModalView (Top)", s);
                    Assert.DoesNotContain("MainView", s);
                    // After 1.5 seconds the sign-in has finished, the modal is gone and the main
                    // window shows the account name.
                    s = game.Do("wait 1.5");
                    Assert.DoesNotContain("GameModalView", s);
                    Assert.DoesNotContain("LoginView", s);
                    Assert.Equal("WeChatStub", Play.Text(s, "avatar/user_name"));
                    Assert.Equal("800", Play.Text(game.Do("click btn_strong", "click btn_up_superfly", "wait 0.5"), "gold_border/Text"));
                }
                // The second start must click login again; 800 shows the same account's upgraded
                // gold came back.
                using (var game = new Game(server, mode + " --platform android", workDir))
                    Assert.Equal("800", Play.Text(game.Do("click btn_normal_login", "wait 1.5"), "gold_border/Text"));
            }
        }

        /// <summary>J2 on iOS: only a prompt, no login request.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void IosOnlyPrompts(string mode)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode + " --platform ios"))
            {
                // On iOS the click only shows the prompt text checked below and leaves the login
                // button in place.
                string s = game.Do("click btn_normal_login", "wait 0.5");
                Assert.Equal("暂时不支持IOS", Play.Text(s, "client_prompt_border/desc"));
                Assert.Contains("btn_normal_login [button", s);
                Assert.DoesNotContain("MainView", s);
                // The log never names the HTTP modal, so no request was made.
                Assert.DoesNotContain("HTTP_MODAL_VIEW", game.Log);
            }
        }
    }
}
