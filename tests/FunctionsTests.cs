/*
 * Unit tests for the static helpers in Game.Lib.Functions, grouped by area. The areas are number
 * and color formatting, angle and position math, world-to-UI conversion, shuffling and random
 * values, delayed callbacks, HTTP image loading, graying, and PNG crop and save. Time-based
 * helpers are driven by stepping PlayerLoop.Tick by hand, so expected timings are counts of ticks.
 * Tests that create GameObjects destroy them, and the PNG test deletes its files in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Game.Lib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using F = Game.Lib.Functions;
using GO = UnityEngine.GameObject;

namespace Tests
{
    /// <summary>L1: Functions.</summary>
    public class FunctionsTests
    {
        /// <summary>
        /// Runs n frames of PlayerLoop; the delay checks below count frames this way.
        /// </summary>
        static void Tick(int n) { for (int i = 0; i < n; i++) PlayerLoop.Tick(); }

        [Fact]
        public void Formatting()
        {
            // Values of 10^8 and up get the 亿 suffix with one decimal: 123456789 gives 1.2, and
            // exactly 100000000 gives 1 with no decimal. Values of 10^4 and up get 万, and 56789
            // rounds to 5.7. 9999 and -50000 are printed unchanged.
            Assert.Equal("1.2亿", F.userShortGoldNum(123456789));
            Assert.Equal("1亿", F.userShortGoldNum(100000000));
            Assert.Equal("5.7万", F.userShortGoldNum(56789));
            Assert.Equal("9999", F.userShortGoldNum(9999));
            Assert.Equal("-50000", F.userShortGoldNum(-50000));
            // The default is 2 places, so 3.14159 gives 3.14. The other cases pin 2.66 at 1 place
            // to 2.7, 2.99 at 0 places to 2, and -2.99 at -1 places to -2.
            Assert.Equal(3.14, F.numberFormat(3.14159));
            Assert.Equal(2.7, F.numberFormat(2.66, 1));
            Assert.Equal(2, F.numberFormat(2.99, 0));
            Assert.Equal(-2, F.numberFormat(-2.99, -1));
            // Zeros are padded out to the given places, so 7 at 3 places becomes 7.000. With 0
            // places, 2.125 is left as 2.125.
            Assert.Equal("7.000", F.numberFormatStr(7, 3));
            Assert.Equal("0.67", F.numberFormatStr(2 / 3.0));
            Assert.Equal("2.125", F.numberFormatStr(2.125, 0));
            Assert.Equal("2020-01-02 15", F.strToDateFormat("2020-01-02 15:04:05", "yyyy-MM-dd HH"));
            // getColorText quotes the color and adds #. colorTextStr writes the color unquoted,
            // exactly as given, and defaults to #ecbc58.
            Assert.Equal("<color=\"#ff0000\">hi</color>", F.getColorText("ff0000", "hi"));
            Assert.Equal("<color=#ecbc58>a</color>", F.colorTextStr("a"));
            Assert.Equal("<color=red>a</color>", F.colorTextStr("a", "red"));
            Text t = new GO("t").AddComponent<Text>();
            // With a base value, the text is val with two decimals plus the suffix. It is red
            // above the base, green below it and white when equal. Without a base, the sign of val
            // decides the color the same way, and 0.256 shows as 0.26%.
            F.setStockValAndColor(t, 5, 3, "%");
            Assert.Equal(("5.00%", Color.red), (t.text, t.color));
            F.setStockValAndColor(t, 1.5, 3);
            Assert.Equal(("1.50", Color.green), (t.text, t.color));
            F.setStockValAndColor(t, 3, 3);
            Assert.Equal(("3.00", Color.white), (t.text, t.color));
            F.setStockValAndColor(t, 0.256, "%");
            Assert.Equal(("0.26%", Color.red), (t.text, t.color));
            F.setStockValAndColor(t, -1.5);
            Assert.Equal(("-1.50", Color.green), (t.text, t.color));
            F.setStockValAndColor(t, 0);
            Assert.Equal(("0.00", Color.white), (t.text, t.color));
            UnityEngine.Object.Destroy(t.gameObject);
        }

        /// <summary>
        /// Compares x and y to 3 decimal places and ignores z.
        /// </summary>
        static void Near(float x, float y, Vector3 v) { Assert.Equal(x, v.x, 3); Assert.Equal(y, v.y, 3); }

        [Fact]
        public void Geometry()
        {
            Vector2 o = Vector2.zero;
            // The expected angles are negative degrees. Seen from the origin, (1,1) gives -315 in
            // mathTriangleNormal but -225 in mathTriangle, and (1,-1) gives -135.
            Assert.Equal(-315, F.mathTriangleNormal(o, new Vector2(1, 1)));
            Assert.Equal(-180, F.mathTriangleNormal(o, new Vector2(-1, 0)));
            Assert.Equal(-225, F.mathTriangle(o, new Vector2(1, 1)));
            Assert.Equal(-135, F.mathTriangle(o, new Vector2(1, -1)));
            // The Vector3 overloads use x and z by default, and x and y when the last argument is
            // false. The ignored axis is set to 9 to show it has no effect.
            Assert.Equal(-225, F.mathTriangle(Vector3.zero, new Vector3(1, 9, 1)));
            Assert.Equal(-225, F.mathTriangle(Vector3.zero, new Vector3(1, 1, 9), false));
            var p = new Vector3(1, 2, 3);
            // From p at distance 2, angle 0 moves along -x, 90 along +y and 180 along +x. 630 and
            // -90 both land at 270, along -y, so angles wrap modulo 360.
            Assert.Equal(new Vector3(-1, 2, 3), F.mathDirectForAngle(p, 0, 2));
            Assert.Equal(new Vector3(1, 4, 3), F.mathDirectForAngle(p, 90, 2));
            Assert.Equal(new Vector3(3, 2, 3), F.mathDirectForAngle(p, 180, 2));
            Assert.Equal(new Vector3(1, 0, 3), F.mathDirectForAngle(p, 630, 2));
            Assert.Equal(new Vector3(1, 0, 3), F.mathDirectForAngle(p, -90, 2));
            Assert.Equal(new Vector3(3, 2, 3), F.mathDirectForAngle(p, -180, 2));
            // With a fourth argument of 3, the second component goes to z instead of y. At 30
            // degrees, x moves by -2cos30 = -sqrt3 and z by 2sin30 = 1, giving z 4.
            Assert.Equal(new Vector3(1, 2, 5), F.mathDirectForAngle(p, 90, 2, 3));
            Vector3 d = F.mathDirectForAngle(p, 30, 2, 3);
            Near(1 - Mathf.Sqrt(3), 2, d);
            Assert.Equal(4, d.z, 3);
            // Side 2 at 60 degrees gives (-2cos60, 2sin60) = (-1, sqrt3); at 0 degrees it gives
            // (-2, 0).
            Near(-1, Mathf.Sqrt(3), F.mathTraingleForSideGap(2, 60));
            Near(-2, 0, F.mathTraingleForSideGap(2, 0));
            // mathAngleToPosition follows the same rule, with 0 degrees pointing along -x from
            // (1,2). mathCircumferencePosition puts 0 degrees along +x, so Vector2.one with radius
            // 2 gives (3,1).
            Near(1, 4, F.mathAngleToPosition(1, 2, 90, 2));
            Near(-1, 2, F.mathAngleToPosition(1, 2, 0, 2));
            Near(1, 3, F.mathCircumferencePosition(Vector2.one, 90, 2));
            Near(3, 1, F.mathCircumferencePosition(Vector2.one, 0, 2));
            // Returns the other leg of a right triangle: sqrt(5² - 3²) = 4. A leg longer than the
            // hypotenuse gives NaN.
            Assert.Equal(4, F.mathPositionWithHypotenuse(5, 3));
            Assert.True(float.IsNaN(F.mathPositionWithHypotenuse(3, 5)));
            // Distance leaves out y by default and z when the flag is false, so both cases are a
            // 3-4-5 triangle.
            Assert.Equal(5, F.mathTriDistance(Vector3.zero, new Vector3(3, 9, 4)));
            Assert.Equal(5, F.mathTriDistance(Vector3.zero, new Vector3(3, 4, 9), false));
            Assert.Equal(new Vector2(220, 65), F.getScrollViewContextPos(2, 1, 0, 5, 100, 50, 10));
        }

        [Fact]
        public void WorldToUIAndScenePoint()
        {
            Transform root = BDFramework.UFlux.UIManager.Inst.Root;
            var cam = new GO("cam").AddComponent<Camera>();
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(5, 5, 0);
            // tan(30°)·10 is half the visible height at depth 10 for a 60° vertical field of view.
            float h = (float)Math.Tan(Math.PI / 6) * 10;
            // viewport (0.75, 0.25) on the 720x1280 reference gives (180, -320)
            var w = new Vector3(5 + 0.5f * h * cam.aspect, 5 - 0.5f * h, 10);
            Near(180, -320, F.WorldToUI(cam, w));
            var s = new GO("s").AddComponent<CanvasScaler>();
            s.referenceResolution = new Vector2(1440, 640);
            // Both coordinates scale together with matchWidthOrHeight. At 1 they are a quarter of
            // the result at 0, and at 0.5 they are 0.4 of it.
            Near(1080, 640, F.WordToScenePoint(w, s));
            s.matchWidthOrHeight = 1;
            Near(270, 160, F.WordToScenePoint(w, s));
            s.matchWidthOrHeight = 0.5f;
            Near(432, 256, F.WordToScenePoint(w, s));
            UnityEngine.Object.Destroy(cam.gameObject);
            UnityEngine.Object.Destroy(s.gameObject);
        }

        [Fact]
        public void ShuffleRandomUuid()
        {
            var list = Enumerable.Range(0, 50).ToList();
            // Shuffle returns a new list and leaves the input in order. The result holds the same
            // 50 values, and an empty input gives an empty result.
            List<int> mixed = F.Shuffle(list);
            Assert.Equal(Enumerable.Range(0, 50), list);
            Assert.Equal(list, mixed.OrderBy(x => x));
            Assert.NotEqual(list, mixed);
            Assert.Empty(F.Shuffle(new List<int>()));
            var seen = new HashSet<int>();
            // 300 draws must hit 1, 2 and 3, so both bounds are inclusive. random(4, 4) gives 4.
            for (int i = 0; i < 300; i++) seen.Add(F.random(1, 3));
            Assert.Equal(new[] { 1, 2, 3 }, seen.OrderBy(x => x));
            Assert.Equal(4, F.random(4, 4));
            // createUUid returns a string that parses as a Guid and differs between calls.
            string a = F.createUUid();
            Assert.True(Guid.TryParse(a, out _));
            Assert.NotEqual(a, F.createUUid());
        }

        [Fact]
        public void DoTweenDelay()
        {
            int once = 0, loops = 0;
            // Count 0 runs the callback once and count 3 runs it three times, then stops. With
            // these ticks, both first calls land on tick 5, and the third loop call comes by tick
            // 15.
            F.doTweenDelay(0.1f, 0, () => once++);
            F.doTweenDelay(0.1f, 3, () => loops++);
            Tick(4);
            Assert.Equal((0, 0), (once, loops));
            Tick(1);
            Assert.Equal((1, 1), (once, loops));
            Tick(9);
            Assert.Equal(2, loops);
            Tick(1);
            Assert.Equal(3, loops);
            Tick(30);
            Assert.Equal((1, 3), (once, loops));
        }

        [Fact]
        public void LoadWWWImage()
        {
            var tex = new Texture2D(3, 2);
            byte[] png = tex.EncodeToPNG();
            // Port 0 lets the system choose a free port. The probe is stopped so that HttpListener
            // can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add("http://127.0.0.1:" + port + "/");
                http.Start();
                // Serves exactly one request with the PNG bytes and then closes the response.
                Task.Run(() =>
                {
                    var c = http.GetContext();
                    c.Response.OutputStream.Write(png, 0, png.Length);
                    c.Response.Close();
                });
                Image img = new GO("img").AddComponent<Image>();
                F.loadWWWImage(img, "http://127.0.0.1:" + port + "/a.png");
                // One tick is enough for loadWWWImage to assign a sprite that covers the whole 3x2
                // texture.
                PlayerLoop.Tick();
                Assert.Equal((3, 2), (img.sprite.texture.width, img.sprite.texture.height));
                Assert.Equal((3f, 2f), (img.sprite.rect.width, img.sprite.rect.height));
                UnityEngine.Object.Destroy(img.gameObject);
            }
        }

        [Fact]
        public void Gray()
        {
            var go = new GO("g");
            Image img = go.AddComponent<Image>();
            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
            // Both the Image overload and the SpriteRenderer overload set gray, then set white
            // again, on the same GameObject.
            F.setToGray(img);
            F.setToGray(sr);
            Assert.Equal((Color.gray, Color.gray), (img.color, sr.color));
            F.setToNonGray(img);
            F.setToNonGray(sr);
            Assert.Equal((Color.white, Color.white), (img.color, sr.color));
            UnityEngine.Object.Destroy(go);
        }

        [Fact]
        public void SplitePngAndSavePng()
        {
            Color bg = new Color(0, 0, 1, 1), red = Color.red;
            var src = new Texture2D(8, 6);
            for (int x = 0; x < 8; x++)
                for (int y = 0; y < 6; y++)
                    src.SetPixel(x, y, x >= 2 && x <= 4 && y >= 1 && y <= 2 ? red : bg);
            // (3,2) inside the red block is set back to opaque blue, and (4,1) becomes blue with
            // alpha 0. (7,5) is a transparent corner outside the block.
            src.SetPixel(3, 2, bg);
            src.SetPixel(4, 1, new Color(0, 0, 1, 0));
            src.SetPixel(7, 5, new Color(0, 0, 1, 0));
            string dir = Application.streamingAssetsPath, file = Path.Combine(dir, "l1_crop.png"), outFile = Path.Combine(dir, "l1_out.png");
            try
            {
                F.savePng(src, file);
                // The image is loaded by name from streamingAssetsPath and cropped to the 3x2 red
                // block. Inside it, the opaque blue pixel comes back as Color.clear, while the
                // blue with alpha 0 is kept as it was.
                Texture2D crop = F.splitePngEliminateTransParent("l1_crop", 0, 0);
                Assert.Equal((3, 2), (crop.width, crop.height));
                Assert.Equal(red, crop.GetPixel(0, 0));
                Assert.Equal(Color.clear, crop.GetPixel(1, 1));
                Assert.Equal(new Color(0, 0, 1, 0), crop.GetPixel(2, 0));
                F.savePng(crop, outFile);
                var back = new Texture2D(1, 1);
                Assert.True(back.LoadImage(File.ReadAllBytes(outFile)));
                // Loading the saved file again keeps the size and pixels: (2,1) is red and (1,1)
                // is clear.
                Assert.Equal((3, 2, red, Color.clear), (back.width, back.height, back.GetPixel(2, 1), back.GetPixel(1, 1)));
            }
            finally
            {
                File.Delete(file);
                File.Delete(outFile);
            }
        }
    }
}
