/*
 * Plays whole rounds against a local server and checks the in-game HUD, the battery-out sequence,
 * the result window and the ad reward, with and without the Android platform flag. Play holds the
 * shared steps: login, a full round whose score is read back from the log, and Text, which pulls a
 * node's label out of a screen dump. Tests call Login before Round, and Round before reading the
 * result window with game.Screen().
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Steps the program-job tests share.</summary>
    static class Play
    {
        /// <summary>The text a node shows, e.g. Text(screen, "bg/distance") → "69米".</summary>
        public static string Text(string screen, string node)
        {
            // Matches two spaces, the escaped node path, a space and a quoted label; returns null
            // when that node is not on screen.
            Match m = Regex.Match(screen, "  " + Regex.Escape(node) + " \"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        public static string Login(Game game) { return game.Do("click btn_normal_login", "wait 0.5"); }

        /// <summary>Plays a round to its result window; gives back the score the game sent.</summary>
        public static int Round(Game game)
        {
            // The HUD test shows the battery empty near 5 s and game over 0.8 s after that, so 6.5
            // s reaches the result window.
            game.Do("click btn_start_game", "wait 6.5");
            // Last() makes a second round in the same game read its own score; =+ accepts one or
            // more equals signs.
            return int.Parse(Regex.Matches(game.Log, @"API_SendScore=+(\d+)").Last().Groups[1].Value);
        }
    }

    public class RoundTests
    {
        /// <summary>J4: the rocket flies while its battery lasts, the HUD follows; battery out → prompt, 0.8 s later game over and the result; restart → main window.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void RoundRunsUntilTheBatteryIsOut(string mode)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode))
            {
                Play.Login(game);
                string s = game.Do("click btn_start_game");
                Assert.Contains("GameView (Bottom)\n  Player", s.Replace("\r", ""));
                Assert.Equal("0", Play.Text(s, "CurrentScore"));
                Assert.Contains("PowerSlider value=1.00", s);

                s = game.Do("wait 1");
                int score1 = int.Parse(Play.Text(s, "CurrentScore"));
                Assert.True(score1 > 0);
                // The readings 1.00 at 0 s, 0.80 at 1 s, 0.40 at 3 s and 0.10 at 4.5 s fit a drain
                // of 0.2 per second, while the fill sprite steps from power_bar_1 to power_bar_3.
                Assert.Contains("PowerSlider value=0.80", s);
                Assert.Contains("Fill sprite=power_bar_1", s);
                s = game.Do("wait 2");
                Assert.True(int.Parse(Play.Text(s, "CurrentScore")) > score1);
                Assert.Contains("PowerSlider value=0.40", s);
                Assert.Contains("Fill sprite=power_bar_2", s);
                s = game.Do("wait 1.5");
                Assert.Contains("PowerSlider value=0.10", s);
                Assert.Contains("Fill sprite=power_bar_3", s);
                Assert.DoesNotContain("API_SendScore", game.Log);

                // At 5.2 s the battery is out, but game over and the result window come only 0.8 s
                // later.
                s = game.Do("wait 0.7");
                Assert.Equal("能源耗尽", Play.Text(s, "client_prompt_border/desc"));
                Assert.DoesNotContain("GameOverPanel", s);
                Assert.DoesNotContain("GameResultView", s);
                s = game.Do("wait 0.8", "wait 0.5");
                Assert.Contains("GameOverPanel/btn_restart [button RESTART_GAME]", s);
                // Only one round has run, so the first API_SendScore in the log is the score
                // shown.
                int sent = int.Parse(Regex.Match(game.Log, @"API_SendScore=+(\d+)").Groups[1].Value);
                Assert.Equal(sent + "", Play.Text(s, "CurrentScore"));
                Assert.Equal(sent + "米", Play.Text(s, "bg/distance"));

                s = game.Do("click btn_restart");
                Assert.Contains("MainView (Bottom)", s);
                Assert.DoesNotContain("GameUIView", s);
                Assert.DoesNotContain("GameResultView", s);
            }
        }

        /// <summary>J5: distance, reward and the new-record flag; the ad doubles the reward once; back and again return to the main window.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void ResultShowsTheRoundAndGivesTheAdReward(string mode)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode))
            {
                Play.Login(game);
                int n = Play.Round(game);
                string s = game.Screen();
                Assert.Contains("bg/newScoreFlag", s);
                Assert.Equal(n + "米", Play.Text(s, "bg/distance"));
                Assert.Equal("x" + n, Play.Text(s, "bg/reward_gold"));

                s = game.Do("click btn_ad", "wait 0.5");
                Assert.Equal("领取奖励成功", Play.Text(s, "client_prompt_border/desc"));
                Assert.Equal("x" + 2 * n, Play.Text(s, "bg/reward_gold"));
                Assert.DoesNotContain("btn_ad", s);
                s = game.Do("click btn_back");
                Assert.DoesNotContain("GameResultView", s);
                // 1000 starting gold plus the reward n plus the ad's extra n; for n = 69 that is
                // 1138.
                Assert.Equal((1000 + n + n) + "", Play.Text(s, "gold_border/Text"));

                // The same play gives the same score, which does not beat the best, so the
                // new-record flag must be gone.
                Assert.Equal(n, Play.Round(game));
                s = game.Screen();
                Assert.DoesNotContain("newScoreFlag", s);
                Assert.Equal(n + "米", Play.Text(s, "bg/distance"));
                s = game.Do("click btn_again");
                Assert.Contains("MainView (Bottom)", s);
                Assert.DoesNotContain("GameResultView", s);
            }
        }

        /// <summary>J5 on Android: the ad goes through the game modal and the ad plugin before the reward.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void AndroidAdPlaysBeforeTheReward(string mode)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode + " --platform android"))
            {
                // This Android test logs in with its own 1.5 s wait instead of Play.Login.
                game.Do("click btn_normal_login", "wait 1.5");
                int n = Play.Round(game);
                string s = game.Do("click btn_ad");
                Assert.Contains("GameModalView (Top)", s);
                Assert.Contains("[Ad] playing an ad for user", game.Log);
                Assert.DoesNotContain("领取奖励成功", s);
                Assert.DoesNotContain("btn_ad", s);

                s = game.Do("wait 1.5");
                Assert.DoesNotContain("GameModalView", s);
                Assert.Equal("领取奖励成功", Play.Text(s, "client_prompt_border/desc"));
                Assert.Equal("x" + 2 * n, Play.Text(s, "bg/reward_gold"));
            }
        }
    }
}
