///=============================================================
/// 模型管理器，为模型类实现服务，用于解耦model层的数据改变和control层之间的直接联系
///=============================================================

using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace Game.GameLib
{
    /// <summary>
    /// All listener state is static, so every caller in the process shares one registry keyed by
    /// string event name, and nothing here is per instance.
    /// </summary>
    public class ModelEventManager
    {
        /// <summary>
        /// Maps each event key to its listeners in the order they were added, which is the order
        /// DispatchEvent calls them in.
        /// </summary>
        protected static Dictionary<string, List<EventListener>> _setListeners = new Dictionary<string, List<EventListener>>();
        /// <summary>
        /// Holds argument-less listeners per key; this map and the next are filled by the
        /// AddEventListenerOn methods and emptied by clearAllEvent.
        /// </summary>
        protected static Dictionary<string, List<EventListenerOnBefore>> _setBeforeListeners = new Dictionary<string, List<EventListenerOnBefore>>();
        protected static Dictionary<string, List<EventListenerOnAfter>> _setAfterListeners = new Dictionary<string, List<EventListenerOnAfter>>();


        /// <summary>
        /// 清除所有事件
        /// </summary>
        public static void clearAllEvent() {
            // Drops every key from all three maps, so listeners registered before this call are no
            // longer reached and must be added again.
            _setListeners.Clear ();
            _setBeforeListeners.Clear ();
            _setAfterListeners.Clear ();
        }

        /// <summary>
        /// 向事件队列压入信号
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void DispatchEvent(string key, JsonData value = null)
        {
            List<EventListener> _listListeners = null;
            // A key with no registered listeners is a no-op, and the value is simply not
            // delivered.
            if (_setListeners.TryGetValue(key, out _listListeners))
            {
                for (int i = 0; i < _listListeners.Count; i++)
                {
                    // The count is re-read on every pass, so a listener added during dispatch is
                    // also called in the same dispatch. A listener that removes itself (or an
                    // earlier one) moves the next one into its place, so that place is run again.
                    EventListener listener = _listListeners[i];
                    // The value may be null when the caller passes none; an exception thrown by a
                    // listener leaves the loop, so later listeners for this key are not called.
                    listener.Invoke(value);
                    // Example: with A, B and C registered, if A removes itself the list becomes B,
                    // C; slot 0 now holds B, so i drops to -1, the loop raises it to 0 and B runs.
                    if (i < _listListeners.Count && _listListeners[i] != listener) i--;
                }
            }
        }

        /// <summary>
        /// 添加触发后的事件侦听
        /// </summary>
        /// <param name="key"></param>
        /// <param name="afterListener"></param>
        public static void AddEventListenerOnAfter(string key, EventListenerOnAfter afterListener)
        {
            // The null check comes before the lookup, so a rejected call leaves no empty list
            // behind for the key.
            if (afterListener == null) throw new NullReferenceException("EventListener cannot be null!");
            List<EventListenerOnAfter> _setAfterListener;
            if (!_setAfterListeners.TryGetValue(key, out _setAfterListener))
            {
                _setAfterListener = _setAfterListeners[key] = new List<EventListenerOnAfter>();
            }
            // Contains compares delegates by method and target, so adding the same handler twice
            // for one key keeps a single entry.
            if (!_setAfterListener.Contains(afterListener))
            {
                _setAfterListener.Add(afterListener);
            }
        }
        /// <summary>
        /// 添加触发前的事件侦听
        /// </summary>
        /// <param name="key"></param>
        /// <param name="beforeListener"></param>
        public static void AddEventListenerOnBefore(string key, EventListenerOnBefore beforeListener)
        {
            if (beforeListener == null) throw new NullReferenceException("EventListener cannot be null!");
            List<EventListenerOnBefore> _setBeforeListener;
            if (!_setBeforeListeners.TryGetValue(key, out _setBeforeListener))
            {
                _setBeforeListener = _setBeforeListeners[key] = new List<EventListenerOnBefore>();
            }
            if (!_setBeforeListener.Contains(beforeListener))
            {
                _setBeforeListener.Add(beforeListener);
            }
        }

        /// <summary>
        /// Receives exactly the JsonData handed to DispatchEvent, which may be null.
        /// </summary>
        public delegate void EventListener(JsonData objList);

        public delegate void EventListenerOnAfter();

        public delegate void EventListenerOnBefore();

        /// <summary>
        /// 添加事件侦听
        /// </summary>
        /// <param name="key"></param>
        /// <param name="listener"></param>
        public static void AddEventListener(string key, EventListener listener) 
        {
            if (listener == null) throw new NullReferenceException("EventListener cannot be null!");
            List<EventListener> _listListeners;
            if (!_setListeners.TryGetValue(key, out _listListeners)) 
            {
                _listListeners = _setListeners[key] = new List<EventListener>();
            }
            if (!_listListeners.Contains(listener)) 
            {
                _listListeners.Add(listener);
            }
        }

        /// <summary>
        /// 移除事件侦听
        /// </summary>
        /// <param name="key"></param>
        /// <param name="listener"></param>
        public static void RemoveEventListner(string key, EventListener listener)
        {
            List<EventListener> _listListeners;
            if (!_setListeners.TryGetValue(key, out _listListeners))
            {
                // Removing under an unknown key still creates an empty list for it; a later
                // dispatch then finds that list and calls nothing.
                _listListeners = _setListeners[key] = new List<EventListener>();
            }
            if (_listListeners.Contains(listener))
            {
                // Remove deletes the first match, and because the Add methods refuse duplicates
                // there is at most one.
                _listListeners.Remove(listener);
            }
        }
    }
}
