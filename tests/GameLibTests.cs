/*
 * Tests the game-library helpers: CalcScroll's grid and list layout math, the prefixed PlayerPrefs
 * wrapper, and random colors drawn from FuncCubeColor's table. It also covers the
 * GameNumberChanger, PlayEffectComponent, GameButton and AudioManager components. Components are
 * built on fresh GameObjects and driven by calling their handlers directly and stepping
 * PlayerLoop.Tick, so timings are counted in ticks. Shared static state, namely the prefs prefix
 * and the GameEventManager listeners, is restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Code.Game.Lib;
using Code.Lib;
using Game.GameCore;
using Game.GameLib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using GO = UnityEngine.GameObject;

namespace Tests
{
    /// <summary>L2-L8: CalcScroll, GamePlayerPrefs, FuncCubeColor, GameNumberChanger, PlayEffectComponent, GameButton, AudioManager.</summary>
    public class GameLibTests
    {
        static void Tick(int n) { for (int i = 0; i < n; i++) PlayerLoop.Tick(); }
        /// <summary>
        /// Creates the GameObject with a RectTransform, so the cast on its transform succeeds.
        /// </summary>
        static RectTransform Rect(float w, float h)
        {
            var r = (RectTransform)new GO("r", typeof(RectTransform)).transform;
            r.sizeDelta = new Vector2(w, h);
            return r;
        }
        /// <summary>
        /// Destroys the GameObject that owns each component.
        /// </summary>
        static void Free(IEnumerable<Component> cs) { foreach (Component c in cs) UnityEngine.Object.Destroy(c.gameObject); }

        [Fact]
        public void CalcScrollSizesAndPositions()
        {
            // 7 cells in 3 columns make 3 rows. Width is 3·100 + 2·10 = 320 and height is 3·50 +
            // 2·10 = 170.
            Assert.Equal(new Vector2(320, 170), CalcScroll.getContextSize(7, 100f, 50f, 10f, 3));
            // Zero items give width 100 and height -10, which is zero rows minus one gap. Zero
            // columns divide by zero.
            Assert.Equal(new Vector2(100, -10), CalcScroll.getContextSize(0, 100f, 50f, 10f));
            Assert.Throws<DivideByZeroException>(() => CalcScroll.getContextSize(1, 100f, 50f, 10f, 0));
            Assert.Equal(new Vector2(320, 170), CalcScroll.getContextSize(7, 99, 100f, 50f, 10f, 3));
            // 5 items in 2 columns, with gap 10 across and 6 down. Width is 2·80 + 10 = 170 and
            // height is 3·40 + 2·6 = 132.
            Assert.Equal(new Vector2(170, 132), CalcScroll.getContextSize(5, 80f, 40f, 10f, 6f, 2));
            // Row 2, column 1 of 100x50 cells with gap 10 sits at x = 1·110 = 110 and y = -2·60 =
            // -120.
            Assert.Equal(new Vector2(110, -120), CalcScroll.getPos(2, 1, 100, 50, 10, 0, 0));
            Assert.Equal(new Vector2(115, -107), CalcScroll.getPos(2, 1, 100, 50, 10, 6, 5, 5));
            Assert.Equal(new Vector2(165, -97), CalcScroll.getPosFromLastverticality(2, 1, 150, 90, 10, 6, 5, 5));

            RectTransform content = Rect(123, 0);
            var rows = new List<RectTransform> { Rect(200, 40), Rect(300, 60) };
            // Rows stack with spacing 5. Row 0 is centred at y = -20 and row 1 at -(40 + 5 + 30) =
            // -75, both at x = 150, half the widest row. The returned size is 300 by 110, and
            // content keeps its width of 123 but takes the height.
            Assert.Equal(new Vector2(300, 110), CalcScroll.getContentSize_irregular(rows, 5, content));
            Assert.Equal(new Vector2(123, 110), content.sizeDelta);
            Assert.Equal((new Vector2(150, -20), new Vector2(150, -75)), (rows[0].anchoredPosition, rows[1].anchoredPosition));
            // The end positions are set at once. The next tick drops the rows far below them, and
            // they move back into place within 10 more ticks.
            PlayerLoop.Tick();
            Assert.True(rows[0].anchoredPosition.y < -400);
            Tick(10);
            Assert.Equal((new Vector2(150, -20), new Vector2(150, -75)), (rows[0].anchoredPosition, rows[1].anchoredPosition));

            var cells = Enumerable.Range(0, 7).Select(i => Rect(100, 50)).ToList();
            // 7 cells of 100x50 in 3 columns with gap 10, centred on the content. Rows sit at y
            // 60, 0 and -60, and column 0 sits at x -110.
            CalcScroll.updateScrollContext(new Vector2(100, 50), 3, 10, cells, content);
            Assert.Equal(new Vector2(123, 170), content.sizeDelta);
            Assert.Equal((new Vector2(-110, 60), new Vector2(0, 0), new Vector2(-110, -60)), (cells[0].anchoredPosition, cells[4].anchoredPosition, cells[6].anchoredPosition));
            // After 10 ticks cell 0 is in place but cell 6 is still below its slot; it arrives 10
            // ticks later, so cells later in the list finish later.
            Tick(10);
            Assert.Equal(new Vector2(-110, 60), cells[0].anchoredPosition);
            Assert.True(cells[6].anchoredPosition.y < -100);
            Tick(10);
            Assert.Equal(new Vector2(-110, -60), cells[6].anchoredPosition);

            var five = cells.Take(5).ToList();
            // Five 80x40 cells in 2 columns, with gap 10 across and 6 down, give columns at ±45
            // and rows at 46, 0 and -46.
            CalcScroll.updateScaleContextRowsAndCols(new Vector2(80, 40), 2, 10, 6, five, content);
            Assert.Equal(new Vector2(123, 132), content.sizeDelta);
            Assert.Equal((new Vector2(-45, 46), new Vector2(45, 0), new Vector2(-45, -46)), (five[0].anchoredPosition, five[3].anchoredPosition, five[4].anchoredPosition));
            Free(cells.Concat(rows).Append(content));
        }

        [Fact]
        public void GamePlayerPrefsPrefixAndLong()
        {
            try
            {
                // With prefix "7", keys are stored as key_id7_ followed by the name, so each
                // prefix keeps its own values.
                GamePlayerPrefs.setKeyPre("7");
                GamePlayerPrefs.SetString("sound", "on");
                // A long beyond the int range comes back intact, and a missing key returns the
                // given default.
                GamePlayerPrefs.SetLong("big", 1L << 40);
                Assert.Equal("on", PlayerPrefs.GetString("key_id7_sound"));
                Assert.Equal(1L << 40, GamePlayerPrefs.GetLong("big", 0));
                Assert.Equal(5, GamePlayerPrefs.GetLong("none", 5));
                GamePlayerPrefs.setKeyPre("8");
                Assert.False(GamePlayerPrefs.HasKey("sound"));
                Assert.Equal("d", GamePlayerPrefs.GetString("sound", "d"));
                // A non-numeric string under the key makes GetLong throw FormatException rather
                // than return the default.
                GamePlayerPrefs.SetString("big", "abc");
                Assert.Throws<FormatException>(() => GamePlayerPrefs.GetLong("big", 0));
                GamePlayerPrefs.DeleteKey("big");
                // Switches back to prefix 7 to delete what the test wrote under it.
                GamePlayerPrefs.setKeyPre("7");
                GamePlayerPrefs.DeleteKey("sound");
                GamePlayerPrefs.DeleteKey("big");
                Assert.False(PlayerPrefs.HasKey("key_id7_sound"));
            }
            finally { GamePlayerPrefs.setKeyPre(""); }
        }

        [Fact]
        public void FuncCubeColorDrawsFromTable()
        {
            FuncCubeColor cube = FuncCubeColor.getInstance();
            // The private colors table is read by reflection to know which results are valid.
            var table = (List<string>)typeof(FuncCubeColor).GetField("colors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cube);
            // Turns a six-digit hex string into a Color, using two digits per channel divided by
            // 255.
            Func<string, Color> rgb = s => new Color(Convert.ToByte(s.Substring(0, 2), 16) / 255f, Convert.ToByte(s.Substring(2, 2), 16) / 255f, Convert.ToByte(s.Substring(4, 2), 16) / 255f);
            var drawn = new HashSet<string>();
            // 600 draws must stay inside the table and include its first and last entries. Every
            // getRbgRandom result must equal one of the parsed table colors.
            for (int i = 0; i < 600; i++)
            {
                drawn.Add(cube.getColorRandom());
                Assert.Contains(cube.getRbgRandom(), table.Select(rgb));
            }
            Assert.Subset(new HashSet<string>(table), drawn);
            Assert.Contains(table[0], drawn);
            Assert.Contains(table[table.Count - 1], drawn);
        }

        [Fact]
        public void GameNumberChangerCounts()
        {
            var go = new GO("n");
            Text text = go.AddComponent<Text>();
            var changer = go.AddComponent<GameNumberChanger>();
            changer.text = text;
            // With true, 10 is shown at once together with the prefix x and the suffix.
            changer.setVal(10, true, "x", "米");
            Assert.Equal("x10米", text.text);
            // Without true, the text counts up through each whole number from 10 to 13 and shows
            // only the number, without the earlier prefix and suffix.
            changer.setVal(13);
            var shown = new List<string>();
            for (int i = 0; i < 20; i++) { PlayerLoop.Tick(); shown.Add(text.text); }
            Assert.Equal(new[] { "10", "11", "12", "13" }, shown.Distinct());
            // setVal(30) right after setVal(20) does not cut short the run to 20. The text is 20
            // after 20 ticks, between 21 and 29 ten ticks later, and 30 after ten more.
            changer.setVal(20);
            changer.setVal(30);
            Tick(20);
            Assert.Equal("20", text.text);
            Tick(10);
            Assert.InRange(int.Parse(text.text), 21, 29);
            Tick(10);
            Assert.Equal("30", text.text);
            UnityEngine.Object.Destroy(go);
        }

        [Fact]
        public void PlayEffectComponentShowAndHide()
        {
            var effect = new GO("e").AddComponent<PlayEffectComponent>();
            // With playTime 0.1, the effect hides after between 5 and 10 ticks. The callback then
            // gets null while the object is already inactive.
            effect.playTime = 0.1f;
            effect.hide();
            var calls = new List<bool>();
            Action<object> cb = o => calls.Add(o == null && !effect.gameObject.activeSelf);
            effect.show(cb);
            Assert.True(effect.gameObject.activeSelf);
            Tick(4);
            Assert.Empty(calls);
            Assert.True(effect.gameObject.activeSelf);
            Tick(6);
            Assert.Equal(new[] { true }, calls);
            Assert.False(effect.gameObject.activeSelf);
            // hide() during a run cancels it: reactivating the object and ticking 20 more frames
            // brings no second callback.
            effect.show(cb);
            Tick(2);
            effect.hide();
            effect.gameObject.SetActive(true);
            Tick(20);
            Assert.Single(calls);
            UnityEngine.Object.Destroy(effect.gameObject);
        }

        [Fact]
        public void GameButtonClickLongPressAndSelect()
        {
            var go = new GO("b");
            go.SetActive(false);
            var button = go.AddComponent<GameButton>();
            button.game_event = "L7_EV";
            button.game_event_param = "P";
            button.isSupportLongTap = true;
            button.long_tap_event = "L7_LONG";
            button.long_tap_second = 0.1f;
            go.SetActive(true);
            var got = new List<string>();
            // Listeners on the before and after events, the click event, the empty name and the
            // long-press event each record a dispatch as name:value.
            var names = new[] { "all_game_button_event_before", "L7_EV", "", "all_game_button_event_after", "L7_LONG" };
            var listeners = names.Select(n => (Action<object>)(v => got.Add(n + ":" + v))).ToArray();
            for (int i = 0; i < names.Length; i++) GameEventManager.AddEventListener(names[i], listeners[i]);
            try
            {
                var e = new PointerEventData();
                button.OnPointerClick(e);
                // A click dispatches the before event with the event name, then the event with its
                // param, then the after event.
                Assert.Equal(new[] { "all_game_button_event_before:L7_EV", "L7_EV:P", "all_game_button_event_after:L7_EV" }, got);
                got.Clear();
                button.game_event = "";
                // With an empty game_event, only the before and after events fire, and nothing
                // reaches the listener on the empty name.
                button.OnPointerClick(e);
                Assert.Equal(new[] { "all_game_button_event_before:", "all_game_button_event_after:" }, got);
                got.Clear();

                // Holding the button scales it above 1.05 and fires the long-press event once
                // after 5–6 ticks. The event does not repeat while held, and OnPointerUp restores
                // a scale of 1.
                button.OnPointerDown(e);
                Tick(4);
                Assert.Empty(got);
                Assert.True(go.transform.localScale.x > 1.05f);
                Tick(2);
                Assert.Equal(new[] { "L7_LONG:" }, got);
                Tick(50);
                Assert.Single(got);
                button.OnPointerUp(e);
                Assert.Equal(Vector3.one, go.transform.localScale);
                // Releasing after 3 ticks cancels the long press and the scale still returns to 1.
                // The next press needs the full time again.
                button.OnPointerDown(e);
                Tick(3);
                button.OnPointerUp(e);
                Tick(10);
                Assert.Equal(Vector3.one, go.transform.localScale);
                Assert.Single(got);
                button.OnPointerDown(e);
                Tick(3);
                Assert.Single(got);
                Tick(3);
                Assert.Equal(2, got.Count);
                button.OnPointerUp(e);
            }
            finally
            {
                for (int i = 0; i < names.Length; i++) GameEventManager.RemoveEventListner(names[i], listeners[i]);
            }

            // With no images set, showSelectStatus does not throw. With both set, it shows the
            // selected image by default and the unselected one for false, and isSelect follows the
            // argument.
            button.showSelectStatus();
            button.unSelectButton = new GO("u").AddComponent<Image>();
            button.selectedButton = new GO("s").AddComponent<Image>();
            button.showSelectStatus();
            Assert.Equal((true, false), (button.selectedButton.gameObject.activeSelf, button.unSelectButton.gameObject.activeSelf));
            button.showSelectStatus(false);
            Assert.Equal((false, true), (button.selectedButton.gameObject.activeSelf, button.unSelectButton.gameObject.activeSelf));
            Assert.False(button.isSelect);
            Free(new Component[] { button, button.unSelectButton, button.selectedButton });
        }

        [Fact]
        public void AudioManagerPlaysKnownClips()
        {
            var go = new GO("audio");
            go.AddComponent<AudioSource>();
            var audio = go.AddComponent<AudioManager>();
            // Before the first tick, playAudio throws. One tick later, this component is the
            // static Instance.
            Assert.Throws<NullReferenceException>(() => audio.playAudio("click"));
            PlayerLoop.Tick();
            Assert.Same(audio, AudioManager.Instance);
            TextWriter stdout = Console.Out;
            var log = new StringWriter();
            // Console output is captured to see which clips play. The unknown name nope writes no
            // line and does not stop the calls after it.
            Console.SetOut(log);
            try
            {
                audio.playAudio("click");
                audio.playAudio("nope");
                audio.playAudio("buy");
            }
            finally { Console.SetOut(stdout); }
            Assert.Equal("AudioSource plays click\nAudioSource plays buy\n", log.ToString().Replace("\r", ""));
            UnityEngine.Object.Destroy(go);
        }
    }
}
