/*
 * Loads numbered sprites through UFlux by appending the type number to a fixed resource path; type
 * 2 gives Image/Rank/rank_bg_2.
 */
using BDFramework.UFlux;
using UnityEngine;

namespace Code.Lib{
    /// <summary>
    /// FGUI资源
    /// </summary>
    public class GameResourceManager
    {
        public static Sprite getPowerBarSprite(int type){
            return UFlux.Load <Sprite>("Image/GamePowerBar/power_bar_"+type);
        }
        public static Sprite getRankOrderImage(int type){
            return UFlux.Load <Sprite>("Image/Rank/rank_bg_"+type);
        }
    }
}
