/*
 * Base for singleton data models fed by server responses. getInstance builds the model once, then
 * calls its listener and data setup. request posts to the game server, with session fields added
 * and an optional blocking modal. It then splits the JSON reply into command/data pairs and
 * dispatches each through ModelEventManager to models registered with setDataListen. The caller's
 * callback runs only after every dispatch, so it sees updated models.
 */
using Game;
using Game.Model;
using Game.GameLib;
using Game.GameCore;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using GameMain.Core;
using Code.Game.Lib;
using Code.Module.Model;
using UnityEngine;

namespace Code.Module.Lib.Core
{
    public class BaseModel<T> where T : class, IBaseModel, new()
    {
        private static readonly object syslock = new object();
        private static T _instance;

        public static T getInstance()
        {
            if (_instance == null)
                lock (syslock)
                {
                    if (_instance == null)
                    {
                        _instance = new T();
                        // Listeners are registered before initDataVo, and both run only once,
                        // inside the lock, for the single instance.
                        _instance.initDataListener();
                        _instance.initDataVo();
                    }
                }

            return _instance;
        }

        /// <summary>
        /// Models that override this without calling base never add the entry, so their whitelist
        /// stays empty.
        /// </summary>
        public virtual void initDataVo()
        {
            modalWhiteList.Add("Index/Visualstockminute/get_minute_data_index", true);
        }

        public virtual void initDataListener()
        {
        }


        /// <summary>
        /// updateCommandData always receives the data for listenKey. The optional flags also hook
        /// the before- and after-dispatch callbacks for the same key.
        /// </summary>
        public void setDataListen(string listenKey, bool isBothOnBeforeListen = false, bool isBothOnAfterListen = false)
        {
            ModelEventManager.AddEventListener(listenKey, updateCommandData);
            if (isBothOnBeforeListen)
            {
                setDataListenOnBefore(listenKey);
            }

            if (isBothOnAfterListen)
            {
                setDataListenOnAfter(listenKey);
            }
        }

        private void setDataListenOnBefore(string listenKey)
        {
            ModelEventManager.AddEventListenerOnBefore(listenKey, updateCommandDataOnBefore);
        }

        private void setDataListenOnAfter(string listenKey)
        {
            ModelEventManager.AddEventListenerOnAfter(listenKey, updateCommandDataOnAfter);
        }

        protected virtual void updateCommandDataOnAfter()
        {
        }

        protected virtual void updateCommandDataOnBefore()
        {
        }

        public virtual void updateCommandData(JsonData obj)
        {
        }

        protected void updateData(string common_key, JsonData data)
        {
        }


        Dictionary<string, bool> modalWhiteList = new Dictionary<string, bool>();


        protected void request(string key, Hashtable datas, Action cb, Action beforeAction = null, bool isShowModalRun=true)
        {
            _request(key, datas, cb,beforeAction,isShowModalRun);
        }

        /// <summary>
        /// Adds login_token and user_id only when session data exists and its token isn't empty.
        /// Hashtable.Add throws if the caller already put either key.
        /// </summary>
        protected Hashtable addExtServerData(Hashtable datas)
        {
            if (UserSessionModel.getInstance().data != null && UserSessionModel.getInstance().data.login_token != "")
            {
                datas.Add("login_token", UserSessionModel.getInstance().data.login_token);
                datas.Add("user_id", UserSessionModel.getInstance().data.user_id);
            }
            return datas;
        }

        void _request(string key, Hashtable datas, Action cb, Action beforeAction = null, bool isShowModalRun = true)
        {
            string url = VersionModel.getInstance().data.GameServer + "/" + key;


            datas = this.addExtServerData(datas);

            // Keys in the whitelist never open the modal. Other keys open it only when
            // isShowModalRun is true, and it is closed on every response either way.
            if (!modalWhiteList.ContainsKey(key))
            {
                //通讯的时候锁住页面
                if(isShowModalRun)
                    ModuleManager.getInstance().openModule(global::BDFramework.UI.WinEnum.HTTP_MODAL_VIEW, isShowModalRun);
            }
            HttpClient.getInstance().post(url, datas, (bool issucc, string result) =>
            {
                // Sent first for every response, success or failure, before any data is parsed.
                GameEventManager.DispatchEvent("ONCE_DATA_UPDATE_FINISh");
                ModuleManager.getInstance().closeModule(global::BDFramework.UI.WinEnum.HTTP_MODAL_VIEW);
                if (issucc)
                {
                    if (beforeAction != null)
                        beforeAction();
                    if (GameConfig.isDebug)
                    {
                        Debug.Log("http url=>" + url);
                        Debug.Log("http result=>" + result);
                    }
                    // The reply must be a JSON array of objects, each with "command" and "data".
                    // For example, [{"command":"update_user","data":{...}}] hands the data to
                    // UserModel.updateCommandData.
                    var json = JsonMapper.ToObject(result);

                    for (int i = 0; i < json.Count; i++)
                    {
                        JsonData tp = json[i];
                        var command = tp["command"].ToString();
                        var data = tp["data"];
                        // An entry whose command is "command_key" is logged as an error code and
                        // still dispatched like any other.
                        if (command == "command_key")
                        {
                            Debug.Log("errorcode=" + data);
                        }
                        // A failing handler is only logged, so the remaining commands and the
                        // callback still run.
                        try
                        {
                            ModelEventManager.DispatchEvent(command, data);
                        }
                        catch (Exception e)
                        {
                            Debug.Log(command + "=============error:" + data);
                        }
                    }
                    cb();

                }
                else
                {
                    // On failure a confirm window is shown and cb is never called.
                    ModuleManager.ShowConfirmWindow("网络超时", () => { Debug.Log("heihei"); });
                }
            });

             
        }
    }
}
