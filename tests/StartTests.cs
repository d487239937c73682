/*
 * Starts a local server and the game, in editor mode and with no mode flag, and checks that the
 * login window with both login buttons appears.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        /// <summary>J1: the version settings are fetched and the login window opens, in both code modes.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void StartShowsTheLoginWindow(string mode)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode))
            {
                string screen = game.Screen();
                Assert.Contains("LoginView (Bottom)", screen);
                Assert.Contains("btn_wechat_login [button CLICK_WECHAT_LOGIN_BTN]", screen);
                Assert.Contains("btn_normal_login [button CLICK_NORMAL_LOGIN_BTN]", screen);
                // The log must contain a GameServer address built from this server's port.
                Assert.Contains("\"GameServer\":\"http://127.0.0.1:" + server.Port + "\"", game.Log);
            }
        }
    }
}
