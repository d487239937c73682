/*
 * Keeps a fixed palette of hex color strings, filled by the constructor, and hands out a random
 * entry either as the raw six-digit string or as a Unity Color. Both getters pick an index with
 * Functions.random over the list bounds, so they rely on the list being filled before use.
 */
using Code.Game.Lib;
using Game.Lib;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Game.GameLib
{
    /// <summary>
    /// 立方体颜色Class
    /// </summary>
    public class FuncCubeColor : BaseMainClass<FuncCubeColor>
    {
        /// <summary>
        /// 颜色值
        /// </summary>
        private List<string> colors = new List<string>();

        /// <summary>
        /// 构造
        /// </summary>
        public FuncCubeColor()
        {
            // The getters depend on this fill, because an empty list has no entry to return.
            this.initColors();
        }

        /// <summary>
        /// 获取随机颜色
        /// </summary>
        /// <returns></returns>
        public string getColorRandom()
        {
            return this.colors[Functions.random(0, this.colors.Count - 1)];
        }

        /// <summary>
        /// 获取随机RGB颜色
        /// </summary>
        /// <returns></returns>
        public Color getRbgRandom()
        {
            string color = this.colors[Functions.random(0, this.colors.Count - 1)];
            // Each pair of hex digits becomes one channel: for 4682b4, 46 gives 70, 82 gives 130
            // and b4 gives 180.
            byte r = byte.Parse(color.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(color.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(color.Substring(4, 2), NumberStyles.HexNumber);
            // Dividing by 255f maps 0..255 onto 0..1, so 70, 130 and 180 become about 0.275, 0.510
            // and 0.706, and alpha stays at the three-argument Color default of 1.
            float rNum = r / 255f;
            float gNum = g / 255f;
            float bNum = b / 255f;
            return new Color(rNum, gNum, bNum);
        }

        /// <summary>
        /// 初始化颜色数组
        /// </summary>
        public void initColors()
        {
            // Every entry must be exactly six hex digits with no leading #, because getRbgRandom
            // slices fixed positions; each call appends all 25 entries again.
            this.colors.Add("b0e0e6");
            this.colors.Add("b0c4de");
            this.colors.Add("4682b4");
            this.colors.Add("5f9ea0");
            this.colors.Add("48d1cc");
            this.colors.Add("40e0d0");
            this.colors.Add("e0ffff");
            this.colors.Add("bc8f8f");
            this.colors.Add("daa520");
            this.colors.Add("ffdead");
            this.colors.Add("fff8dc");
            this.colors.Add("ffe4c4");
            this.colors.Add("ffdead");
            this.colors.Add("f08080");
            this.colors.Add("708090");
            this.colors.Add("778899");
            this.colors.Add("808080");
            this.colors.Add("696969");
            this.colors.Add("a9a9a9");
            this.colors.Add("c0c0c0");
            this.colors.Add("d7835f");
            this.colors.Add("808000");
            this.colors.Add("66cdaa");
            this.colors.Add("faebd7");
            this.colors.Add("f5f5dc");
        }
    }
}
