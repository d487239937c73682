/*
 * Keeps a process-wide, string-keyed event bus: listeners for each key sit in a list in
 * registration order, and DispatchEvent calls them synchronously on the caller's thread with one
 * object payload. All state is the one static dictionary, so every class that registers or
 * dispatches shares it, and clearAllEvent drops every listener of every key at once.
 */
using System.Collections.Generic;
using System;

namespace Game.GameCore
{
    public class GameEventManager
    {
        protected static Dictionary<string, List<Action<object>>> _setListeners = new Dictionary<string, List<Action<object>>>();

        public static void clearAllEvent()
        {
            _setListeners.Clear();
        }

        public static void DispatchEvent(string key, object value = null)
        {
            if (_setListeners.TryGetValue(key, out List<Action<object>> callbackList))
            {
                // Count is re-read on every pass, so a listener added during dispatch also runs
                // now. A listener that removes itself (or an earlier one) moves the next one into
                // its place, so that place is run again.
                for (var i = 0; i < callbackList.Count; i++)
                {
                    var callback = callbackList[i];
                    callback.Invoke(value);
                    if (i < callbackList.Count && callbackList[i] != callback) i--;
                }
            }
        }

        public static void AddEventListener(string key, Action<object> listener)
        {
            if (listener == null)
            {
                throw new NullReferenceException("EventListener cannot be null!");
            }

            if (!_setListeners.TryGetValue(key, out List<Action<object>> tempCallBackList))
            {
                tempCallBackList = _setListeners[key] = new List<Action<object>>();
            }

            //防止重复
            if (!tempCallBackList.Contains(listener))
            {
                // Contains compares delegates by method and target, so the same instance method
                // registered twice is kept once and called once per dispatch.
                tempCallBackList.Add(listener);
            }
        }

        public static void RemoveEventListner(string key, Action<object> listener)
        {
            if (!_setListeners.TryGetValue(key, out List<Action<object>> tempCallBackList))
            {
                // A remove for a key that was never registered still leaves an empty list stored
                // under that key.
                tempCallBackList = _setListeners[key] = new List<Action<object>>();
            }

            if (tempCallBackList.Contains(listener))
            {
                tempCallBackList.Remove(listener);
            }
        }
    }
}
