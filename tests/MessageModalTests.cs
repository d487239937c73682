using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class MessageModalTests
    {
        /// <summary>J8: A's new best reaches B, polled, as a float message that scrolls by and goes; a prompt fades and hides.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void NewRecordScrollsByOnAnotherPlayersScreen(string mode)
        {
            using (var server = new Server())
            using (var a = new Game(server, mode))
            using (var b = new Game(server, mode))
            {
                b.Do("click btn_normal_login", "wait 1");
                string name = Regex.Match(a.Do("click btn_normal_login", "wait 1"), "user_name \"(.+)\"").Groups[1].Value;
                string metres = Regex.Match(a.Do("click btn_start_game", "wait 8"), "distance \"(\\d+米)\"").Groups[1].Value;
                Assert.Contains("float_game_msg_border/Scroll View/Viewport/Content/desc \"" + name + " 创造了新纪录 " + metres + "\"", b.Do("wait 3.2"));
                Assert.DoesNotContain("float_game_msg_border", b.Do("wait 6"));

                Assert.Contains("client_prompt_border/desc \"领取奖励成功\"", a.Do("click btn_ad", "wait 0.1"));
                Assert.Contains("client_prompt_border", a.Do("wait 1.2"));
                Assert.DoesNotContain("client_prompt_border", a.Do("wait 0.3"));
            }
        }

        /// <summary>J9: the HTTP modal covers a request from the click until its reply, delivered on the next frame.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void HttpModalCoversARequest(string mode)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode))
            {
                Assert.Contains("HttpModalView (Top)", game.Do("click btn_normal_login"));
                string screen = game.Do("wait 0.1");
                Assert.DoesNotContain("HttpModalView", screen);
                Assert.Contains("MainView (Bottom)", screen);
                Assert.DoesNotContain("LoginView", screen);
            }
        }

        /// <summary>J10: with the server gone a request opens the confirm window 网络超时; agree runs its callback and closes it.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void FailedRequestAsksToConfirm(string mode)
        {
            var server = new Server();
            using (var game = new Game(server, mode))
            {
                game.Do("click btn_normal_login", "wait 0.1");
                server.Dispose();
                string screen = game.Do("click btn_rank", "wait 0.1");
                Assert.Contains("ConfirmWIndowView (Top)", screen);
                Assert.Contains("bg/desc \"网络超时\"", screen);
                Assert.DoesNotMatch("(?m)^heihei\r?$", game.Log);
                Assert.DoesNotContain("ConfirmWIndowView", game.Do("click BtnAgree"));
                Assert.Matches("(?m)^heihei\r?$", game.Log);
            }
        }

        /// <summary>J11: `test` runs the in-game unit tests; all pass, the hotfix start test only where the hotfix part runs.</summary>
        [Theory]
        [InlineData("--editor", 12, 14)]
        [InlineData("", 13, 15)]
        public void InGameUnitTestsPass(string mode, int run, int passes)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode))
            {
                game.Do("test");
                string log = game.Log;
                foreach (string t in new[] { "Load", "LoadALL", "AsyncLoad", "MultipleLoad", "GetAssets" })
                    Assert.Contains("[UnitTest] APITest_AssetsManager_DevResource." + t + " ", log);
                Assert.Equal(mode == "", log.Contains("[UnitTest] LogicTest_BDFramework.GameStartLogic"));
                Assert.DoesNotContain("FAIL", log);
                Assert.Equal(passes, Regex.Matches(log, "\\[UnitTest\\] pass").Count);
                Assert.Contains("[UnitTest] " + run + " run, 0 failed", log);
            }
        }
    }
}
