/*
 * Drives the game end to end against a local server, in editor mode and with no mode flag, to
 * check the rank window and the upgrade window. Each test reads the screen text that game.Do
 * returns and matches node paths, sprites and labels in it. The upgrade test also cuts game.Log to
 * see which lines one click wrote.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class RankStrongTests
    {
        /// <summary>J6: the rank lists the players who played, best first, with medals; close hides it.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void RankListsPlayersBestFirst(string mode)
        {
            // Both games share this server, so the second game's rank also lists the first game's
            // round.
            using (var server = new Server())
            {
                int first;
                // The first game is disposed before the second starts; the rank assertions expect
                // these logins as guest1 and guest2.
                using (var game = new Game(server, mode))
                {
                    Play.Login(game);
                    first = Play.Round(game);
                }
                using (var game = new Game(server, mode))
                {
                    Play.Login(game);
                    // Upgrades make the second player's round longer.
                    game.Do("click btn_strong", "click btn_up_superfly", "wait 0.5", "click btn_up_cooling", "wait 0.5", "click btn_close_strong");
                    int second = Play.Round(game);
                    // The order checked below needs this: only a strictly higher score puts guest2
                    // in row 1.
                    Assert.True(second > first);
                    string s = game.Do("click btn_back", "click btn_rank", "wait 0.5");
                    Assert.Equal(2, Regex.Matches(s, "rank_row/rank_num").Count);
                    // (?s) lets .* cross lines, so this also checks that row 1 with the higher
                    // distance comes before row 2.
                    Assert.Matches("(?s)rank_image sprite=rank_bg_1.*rank_num \"1\".*user_name \"guest2\".*distance \"" + second + "米\"" +
                                   ".*rank_image sprite=rank_bg_2.*rank_num \"2\".*user_name \"guest1\".*distance \"" + first + "米\"", s);
                    s = game.Do("click btn_close_rank");
                    Assert.DoesNotContain("RankView", s);
                    Assert.Contains("MainView", s);
                }
            }
        }

        /// <summary>J7: cost and level per row; an upgrade with enough gold; 金币不足。 without a request when short; close.</summary>
        [Theory]
        [InlineData("--editor")]
        [InlineData("")]
        public void UpgradeCostsGoldUntilItRunsOut(string mode)
        {
            using (var server = new Server())
            using (var game = new Game(server, mode))
            {
                Play.Login(game);
                string s = game.Do("click btn_strong");
                foreach (string row in new[] { "bg/PowerRow/", "bg/ShellRow/" })
                {
                    Assert.Equal("200金币", Play.Text(s, row + "need_gold"));
                    Assert.Equal("第0级", Play.Text(s, row + "level"));
                }
                // Here btn_up_cooling raises PowerRow, not ShellRow; gold starts at 1000, so 1000
                // - 200 leaves 800 and the next level costs 400.
                s = game.Do("click btn_up_cooling", "wait 0.3");
                Assert.Contains("  strong_power_succ", s);
                Assert.Equal("第1级", Play.Text(s, "bg/PowerRow/level"));
                Assert.Equal("400金币", Play.Text(s, "bg/PowerRow/need_gold"));
                Assert.Equal("第0级", Play.Text(s, "bg/ShellRow/level"));
                Assert.Equal("800", Play.Text(s, "gold_border/Text"));

                // 800 - 400 leaves 400, and the next level would cost 600.
                s = game.Do("click btn_up_cooling", "wait 0.3");
                Assert.Equal("第2级", Play.Text(s, "bg/PowerRow/level"));
                Assert.Equal("400", Play.Text(s, "gold_border/Text"));

                // Only log lines written after this point, by the refused click, are checked
                // below.
                int before = game.Log.Length;
                s = game.Do("click btn_up_cooling", "wait 0.3");
                Assert.Equal("金币不足。", Play.Text(s, "client_prompt_border/desc"));
                // 600 is more than the 400 held, so no request modal opens and level, cost and
                // gold stay as they were.
                Assert.DoesNotContain("HTTP_MODAL_VIEW", game.Log.Substring(before));
                Assert.Equal("第2级", Play.Text(s, "bg/PowerRow/level"));
                Assert.Equal("600金币", Play.Text(s, "bg/PowerRow/need_gold"));
                Assert.Equal("400", Play.Text(s, "gold_border/Text"));

                s = game.Do("click btn_close_strong");
                Assert.DoesNotContain("StrongView", s);
                Assert.Contains("MainView", s);
            }
        }
    }
}
