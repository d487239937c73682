/*
 * Base window that resizes its RectTransform to the screen on Init and forwards global GAME_Update
 * and GAME_FixedUpdate events to overridable Update and FixedUpdate. Every listener added through
 * AddEventListener is recorded in listenDatas, and Destroy unregisters them all. This stops
 * destroyed views from still receiving events.
 */
using BDFramework.UFlux;
using Game;
using Game.GameCore;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Module.Lib
{
    /// <summary>
    /// 新窗口基类   用作于 窗口交互 和  初始化通用UI显示
    /// </summary>
    public class BaseView : AWindow
    {

        protected Dictionary<string, Action<object>> listenDatas;

        public BaseView(string path) : base(path)
        {
            this.listenDatas = new Dictionary<string, Action<object>>();
           
        }

        public override void Init()
        {
            base.Init();

            // The fill mode decides which side stays at its base value: width-fixed keeps
            // BASE_WIDTH and scales the height, otherwise BASE_HEIGHT is kept and the width
            // scales.
            float rate_width = Screen.height / GameConfig.BASE_HEIGHT;
            float rate_height = Screen.width / GameConfig.BASE_WIDTH;

            if (this.Transform.GetComponent<RectTransform>() != null)
            {
                if (GameConfig.isFllowerWidth)
                {
                    this.Transform.GetComponent<RectTransform>().sizeDelta = new Vector2(GameConfig.BASE_WIDTH, Screen.height / rate_height);
                }
                else
                {
                    this.Transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / rate_width, GameConfig.BASE_HEIGHT);
                }
            }

            
            this.AddEventListener("GAME_FixedUpdate", this.GAME_FixedUpdate);
            this.AddEventListener("GAME_Update", this.GAME_Update);
        }


        protected virtual void GAME_FixedUpdate(object obj)
        {
            this.FixedUpdate();
        }

        public virtual void FixedUpdate()
        {

        }

        protected virtual void GAME_Update(object obj)
        {
            this.Update();
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so each event key can be registered only once
        /// per view, including across repeated Init calls.
        /// </summary>
        protected void AddEventListener(string key, Action<object> listener)
        {
            this.listenDatas.Add(key, listener);
            GameEventManager.AddEventListener(key, listener);
        }

        /// <summary>
        /// Only unregisters from GameEventManager; the entry stays in listenDatas unless the caller
        /// removes it, as clearAllEventListen does.
        /// </summary>
        protected void RemoveEventListner(string key, Action<object> listener)
        {
            GameEventManager.RemoveEventListner(key, listener);
        }

        protected void clearAllEventListen()
        {
            // A dictionary can't be changed while it is enumerated, so each pass removes one entry
            // and breaks, then a new enumeration starts until the dictionary is empty.
            while (listenDatas.Count>0)
            {
                foreach (var item in listenDatas)
                {
                    this.RemoveEventListner(item.Key, item.Value);
                    this.listenDatas.Remove(item.Key);
                    break;
                }
            }
        }



        /// <summary>
        /// Listeners are cleared before the base teardown so no event reaches a view that is being
        /// destroyed.
        /// </summary>
        public override void Destroy()
        {
            this.clearAllEventListen();
            base.Destroy();
        }
    }
}
