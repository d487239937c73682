/*
 * Keeps one controller per window key: opening a window builds the controller type that matches
 * its key, and closing it closes and drops that controller. Opening a key that is already live
 * first closes the old controller, so each key has at most one entry in ctrls and every reopened
 * window gets a fresh controller. The static helpers forward to the singleton from getInstance.
 * The last key that opened successfully is remembered, so the close-other-modules event can close
 * every window except that one.
 */
using Code.Module.Controller;
using Code.Module.Lib;
using Code.Module.View;
using Game.GameCore;
using System;
using System.Collections.Generic;
using BDFramework.UFlux;
using BDFramework.UI;
using UnityEngine;
namespace Code.Module
{
    /// <summary>
    /// 视图管理器
    /// </summary>
    public class ModuleManager : BaseClass<ModuleManager>
    {
        /// <summary>
        /// Set only by openModule, after a key with a matching case has been shown;
        /// GAME_CLOSE_OTHER_MODULE keeps this window and closes all others.
        /// </summary>
        public WinEnum last_module_key;
        public static void CLoseModule(WinEnum moduleKey)
        {
            getInstance().closeModule(moduleKey);
        }
        public static void OpenModule(WinEnum moduleKey)
        {
            getInstance().openModule(moduleKey);
        }
        /// <summary>
        /// Live controllers by window key; an entry lasts from a successful open until closeModule,
        /// a reopen of the same key, or the close-other event removes it.
        /// </summary>
        protected Dictionary<WinEnum, BaseController> ctrls = new Dictionary<WinEnum, BaseController>();
        /// <summary>
        /// The close-other listener is registered once, when the singleton is built.
        /// </summary>
        public ModuleManager()
        {
            initEvent();
        }
        /// <summary>
        /// Relies on openModule building the confirm controller synchronously, so getModuleWindow
        /// can hand back its window to receive the callback and text.
        /// </summary>
        public static void ShowConfirmWindow(string desc,Action cb)
        {
            ModuleManager.OpenModule(WinEnum.CONFIRM_WINDOW_VIEW);
            (getInstance().getModuleWindow(WinEnum.CONFIRM_WINDOW_VIEW) as ConfirmWindowView).setAgreenAction(cb,desc);
        }
        private void initEvent()
        {
            GameEventManager.AddEventListener(GameEvent.GAME_CLOSE_OTHER_MODULE, GAME_CLOSE_OTHER_MODULE);
        }
        private void GAME_CLOSE_OTHER_MODULE(object obj)
        {
            // Keys are collected first and removed afterwards, because removing from a Dictionary
            // while enumerating it throws InvalidOperationException.
            List<WinEnum> list = new List<WinEnum>();
            foreach (KeyValuePair<WinEnum,BaseController> item in ctrls)
            {
                // Example: with Game_View, GameUI_View and PromptView open and GameUI_View opened
                // last, Game_View and PromptView are closed and removed.
                if(item.Key != last_module_key)
                {
                    item.Value.close();
                    list.Add(item.Key);
                }
            }
            while(list.Count>0)
            {
                ctrls.Remove(list[0]);
                list.RemoveAt(0);
            }
        }
        /// <summary>
        /// The text travels as an event, and PromptView queues it for scrolling.
        /// </summary>
        public void showFloatMsg(string desc)
        {
            openModule(WinEnum.PromptView);
            GameEventManager.DispatchEvent(GameEvent.SHOW_FLOAT_DESC, desc);
        }
        public void showPromptMsg(string desc)
        {
            openModule(WinEnum.PromptView);
            GameEventManager.DispatchEvent(GameEvent.SHOW_PROMPT_DESC, desc);
        }
        /// <summary>
        /// Returns null when no controller is live for the key; otherwise it returns whatever that
        /// controller's getWindow gives.
        /// </summary>
        public IWindow getModuleWindow(WinEnum module_key)
        {
            if(ctrls.ContainsKey(module_key))
            {
                return ctrls[module_key].getWindow();
            }
            return null;
        }
        //open
        public void openModule(WinEnum module_key, object param = null)
        {
            Debug.Log("open module=" + module_key);
            // A live controller for the key is closed and discarded so a new one can be built
            // below; without this, ctrls.Add would throw ArgumentException on the duplicate key.
            if (ctrls.ContainsKey(module_key))
            {
                ctrls[module_key].close();
                ctrls.Remove(module_key);
            }
            // Stays true only for keys that have a case below; any other key leaves ctrls empty
            // for that key, shows nothing and keeps the earlier last_module_key.
            bool flag = true;//找不到模块就设为false
            switch (module_key)
            {
                case WinEnum.PromptView:
                    {
                        PromptController ctrl = new PromptController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.HTTP_MODAL_VIEW:
                    {
                        HttpModalController ctrl = new HttpModalController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.Game_Login_View:
                    {
                        LoginController ctrl = new LoginController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.Game_View:
                    {
                        GameController ctrl = new GameController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.GameUI_View:
                    {
                        GameUIController ctrl = new GameUIController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.Game_GameUI_Result:
                    {
                        GameResultController ctrl = new GameResultController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.Game_Main_View:
                    {
                        StartController ctrl = new StartController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.Game_Strong_View:
                    {
                        StrongController ctrl = new StrongController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.Game_Rank:
                    {
                        RankController ctrl = new RankController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.CONFIRM_WINDOW_VIEW:
                    {
                        ConfirmWindowController ctrl = new ConfirmWindowController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                case WinEnum.GameModalView:
                    {
                        GameModalController ctrl = new GameModalController(module_key);
                        ctrls.Add(module_key, ctrl);
                    }
                    break;
                default:
                    {
                        flag = false;
                    }
                    break;
            }
            // Example: OpenModule(Game_Rank) adds a RankController, sets last_module_key to
            // Game_Rank and calls show(); a key handled by the default case does none of these.
            if (flag && ctrls.ContainsKey(module_key))
            {
                last_module_key = module_key;
                ctrls[module_key].show();
            }
        }
        /// <summary>
        /// Closing a key that has no live controller does nothing.
        /// </summary>
        public void closeModule(WinEnum module_key)
        {
            if (ctrls.ContainsKey(module_key))
            {
                ctrls[module_key].close();
                ctrls.Remove(module_key);
            }
        }
    }
}
