/*
 * Tracks open UI modules by WinEnum key, with at most one controller per key. openModule closes
 * and discards any existing controller for the key, builds a new controller of the matching type,
 * shows it and records it as last_module_key. closeModule closes a controller and forgets it. The
 * static helpers reach this state through BaseClass<ModuleManager>.getInstance(). A
 * GAME_CLOSE_OTHER_MODULE event closes every tracked controller except the one opened last.
 */
using System;
using System.Collections.Generic;
using BDFramework.UFlux;
using BDFramework.UI;
using UnityEngine;
using Code.Module;
using Code.Module.Controller;
using Code.Module.Lib;
using Code.Module.View;
using Game.GameCore;

namespace Code.Module
{
    public class ModuleManager : BaseClass<ModuleManager>
    {
        /// <summary>
        /// Only openModule adds entries, and it removes any old entry for a key first, so Add never
        /// finds a duplicate key.
        /// </summary>
        protected Dictionary<WinEnum, BaseController> ctrls = new Dictionary<WinEnum, BaseController>();

        /// <summary>
        /// Set only when openModule shows a controller; closeModule does not reset it, so it can
        /// name a module that is already closed.
        /// </summary>
        public WinEnum last_module_key;

        public ModuleManager()
        {
            // The listener is registered once per constructed instance, so every ModuleManager
            // that gets built adds its own handler.
            initEvent();
        }

        public static void CLoseModule(WinEnum moduleKey)
        {
            BaseClass<ModuleManager>.getInstance().closeModule(moduleKey);
        }

        public static void OpenModule(WinEnum moduleKey)
        {
            BaseClass<ModuleManager>.getInstance().openModule(moduleKey);
        }


        /// <summary>
        /// 二次确认弹窗
        /// </summary>
        /// <param name="desc"></param>
        public static void ShowConfirmWindow(string desc, Action cb)
        {
            // Opening comes first so that getModuleWindow finds the freshly created controller;
            // the window for this key has to be a ConfirmWindowView for setAgreenAction to be
            // reached.
            ModuleManager.OpenModule(WinEnum.CONFIRM_WINDOW_VIEW);
            (BaseClass<ModuleManager>.getInstance().getModuleWindow(WinEnum.CONFIRM_WINDOW_VIEW) as ConfirmWindowView)
                .setAgreenAction(cb, desc);
        }

        /// <summary>
        /// 初始化侦听
        /// </summary>
        private void initEvent()
        {
            // Hooks the close-others event to the private handler below.
            GameEventManager.AddEventListener(GameEvent.GAME_CLOSE_OTHER_MODULE, GAME_CLOSE_OTHER_MODULE);
        }

        /// <summary>
        /// 关闭所有没关闭的其他模块
        ///没关闭的
        ///GameUI_View显示操作UI模块
        ///
        /// </summary>
        /// <param name="obj"></param>
        private void GAME_CLOSE_OTHER_MODULE(object obj)
        {
            // Keys are collected and removed after the loop, because removing entries from a
            // Dictionary while enumerating it throws InvalidOperationException.
            List<WinEnum> windows = new List<WinEnum>();
            foreach (var item in ctrls)
            {
                // Example: open Game_View and then call showFloatMsg; PromptView becomes
                // last_module_key, so Game_View is closed and PromptView stays.
                if (item.Key != this.last_module_key)
                {
                    item.Value.close();
                    windows.Add(item.Key);
                }
            }

            // Removes the front key on each pass until the list is empty, which drops every closed
            // controller from ctrls.
            while (windows.Count > 0)
            {
                ctrls.Remove(windows[0]);
                windows.RemoveAt(0);
            }
        }

        /// <summary>
        /// 显示提示信息
        /// </summary>
        /// <param name="desc"></param>
        public void showFloatMsg(string desc)
        {
            // Opening first means the prompt window exists before the text is sent as the event
            // payload; it also makes PromptView the last_module_key.
            this.openModule(WinEnum.PromptView);
            GameEventManager.DispatchEvent(GameEvent.SHOW_FLOAT_DESC, desc);
        }

        /// <summary>
        /// 显示必须要提示的信息
        /// </summary>
        /// <param name="desc"></param>
        public void showPromptMsg(string desc)
        {
            this.openModule(WinEnum.PromptView);
            GameEventManager.DispatchEvent(GameEvent.SHOW_PROMPT_DESC, desc);
        }

        /// <summary>
        /// 获得弹窗
        /// </summary>
        /// <param name="module_key"></param>
        /// <returns></returns>
        public IWindow getModuleWindow(WinEnum module_key)
        {
            // Returns null for a key that was never opened or has already been closed.
            if (this.ctrls.ContainsKey(module_key))
            {
                return this.ctrls[module_key].getWindow();
            }

            return null;
        }

        /// <summary>
        /// 打开游戏
        /// </summary>
        /// <param name="module_key"></param>
        public void openModule(WinEnum module_key, object param = null)
        {
            Debug.Log("open module=" + module_key.ToString());

            //只有在已经被创建,正在显示状态下,才隐藏了重新打开来
            if (this.ctrls.ContainsKey(module_key))
            {
                // Reopening an open key never reuses its controller: the old one is closed and
                // dropped, so any state it held is lost.
                ctrls[module_key].close();
                ctrls.Remove(module_key);
            }


            //创建模块儿
            bool isShow = true;
            // Each known key gets its own controller type, constructed with that key.
            switch (module_key)
            {
                case WinEnum.PromptView:
                {
                    var ctrl = new PromptController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.HTTP_MODAL_VIEW:
                {
                    var ctrl = new HttpModalController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.Game_Login_View:
                {
                    var ctrl = new LoginController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.Game_View:
                {
                    var ctrl = new GameController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.GameUI_View:
                {
                    var ctrl = new GameUIController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.Game_GameUI_Result:
                {
                    var ctrl = new GameResultController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.Game_Main_View:
                {
                    var ctrl = new StartController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.Game_Strong_View:
                {
                    var ctrl = new StrongController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.Game_Rank:
                {
                    var ctrl = new RankController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.CONFIRM_WINDOW_VIEW:
                {
                    var ctrl = new ConfirmWindowController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                case WinEnum.GameModalView:
                {
                    var ctrl = new GameModalController(module_key);
                    this.ctrls.Add(module_key, ctrl);
                    break;
                }
                default:
                    // A key with no case here creates no controller, so nothing is shown and
                    // last_module_key keeps its previous value.
                    isShow = false;
                    break;
            }

            // Both checks must pass before last_module_key is updated and the controller is shown.
            if (isShow && this.ctrls.ContainsKey(module_key))
            {
                last_module_key = module_key;
                ctrls[module_key].show();
            }
        }

        /// <summary>
        /// 客户端关闭模块
        /// </summary>
        /// <param name="module_key"></param>
        public void closeModule(WinEnum module_key)
        {
            //客户端中移除模块
            if (this.ctrls.ContainsKey(module_key))
            {
                //界面清理
                this.ctrls[module_key].close();
                // Closing a key that is not tracked does nothing.
                this.ctrls.Remove(module_key);
            }
        }
    }
}
