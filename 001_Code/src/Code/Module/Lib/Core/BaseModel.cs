/*
 * Base class for game data models, each a lazily created singleton for its type T. getInstance
 * builds the instance, calls initDataListener so subclasses can subscribe to server commands
 * through setDataListen, and then calls initDataVo to set up the data. request posts form data to
 * the game server with session fields added, and shows the HTTP modal unless the key is
 * whitelisted. On a reply it walks the returned JSON array and dispatches each item's data under
 * its command name through ModelEventManager, which reaches the updateCommandData of every model
 * listening on that name, and then it calls the caller's callback.
 */
using System;
using System.Collections.Generic;
using Code.Game.Lib;
using UnityEngine;
using Code.Module.Lib;
using Game;
using Game.GameLib;
using Game.GameCore;
using Code.Module.Model;
using LitJson;
using Game.Model;
using BDFramework.UI;
using BDFramework.UFlux;

namespace Code.Module.Lib.Core
{
    public class BaseModel<T>  where T : class ,IBaseModel, new ()
    {

        /// <summary>
        /// Request keys listed here skip the HTTP modal; only the keys are checked, and the bool
        /// values are never read.
        /// </summary>
        private Dictionary<string,bool> modalWhiteList = new Dictionary<string, bool>() ;
        private static readonly object syslock = new object();
        private static T _instance ;
        public static T getInstance(){
            if(_instance ==  null){
            lock (syslock){
                if(_instance ==  null){
                    _instance = new T();
                    // Listeners are registered before initDataVo runs, and both run inside the
                    // lock before the instance is returned. Because _instance is already assigned,
                    // a getInstance call from inside these hooks on the same thread gets the
                    // partly initialised object instead of blocking.
                    _instance.initDataListener();
                    _instance.initDataVo();
                }
            }
            }
            return _instance;
        }




        /// <summary>
        ///  数据初始化
        /// </summary>
        public virtual void  initDataVo(){
            // Overrides must call base.initDataVo, or this key loses its modal exemption.
            modalWhiteList.Add("Index/Visualstockminute/get_minute_data_index",true);//看个股分时图不用显示阴影
        }
        /// <summary>
        /// 初始化监听数据
        /// </summary>
        public virtual void initDataListener(){

        }

        /// <summary>
        /// 设置监听
        /// </summary>
        /// <param name="listenKey"></param>
        public void setDataListen(string listenKey,bool isBothOnBeforeListen=false,bool isBothOnAfterListen = false){
            // Every command named listenKey in a server reply is routed to updateCommandData; the
            // two flags also register the before and after hooks for the same key.
            ModelEventManager.AddEventListener(listenKey,updateCommandData);
            if (isBothOnBeforeListen){
                setDataListenOnBefore(listenKey);
            }
            if (isBothOnAfterListen){
                setDataListenOnAfter(listenKey);
            }
        }

        /// <summary>
        /// 设置指令通讯前监听
        /// </summary>
        /// <param name="listenKey"></param>
        private void setDataListenOnBefore(string listenKey){
             ModelEventManager.AddEventListenerOnBefore(listenKey,updateCommandDataOnBefore);
        }
        /// <summary>
        /// 设置指令后监听
        /// </summary>
        /// <param name="listenKey"></param>
        private void setDataListenOnAfter(string listenKey){
            ModelEventManager.AddEventListenerOnAfter(listenKey,updateCommandDataOnAfter);
        }
        /// <summary>
        /// 指令通讯后
        /// </summary>
        protected virtual void updateCommandDataOnAfter(){

        }
        /// <summary>
        /// 指令通讯前
        /// </summary>
        protected virtual void updateCommandDataOnBefore(){

        }
        /// <summary>
        /// 指令通讯初始化模型数据
        /// </summary>
        /// <param name="obj"></param>
        public virtual void updateCommandData(JsonData obj)
        {
        }
        /// <summary>
        /// 更新服务端数据到本地数据
        /// </summary>
        protected void updateData(string common_key,JsonData data){
        }
        /// <summary>
        ///  http请求
        /// </summary>
        /// <param name="key">请求地址</param>
        /// <param name="datas">请求发送数据</param>
        /// <param name="cb">返回回调</param>
         /// <param name="isShowModalRun">是否遮罩模态</param>
        protected void request(string key,System.Collections.Hashtable datas,Action cb,Action beforeAction=null,bool isShowModalRun = true) {
            _request(key,datas,cb,beforeAction,isShowModalRun);
        }

        /// <summary>
        /// 增加公共参数
        /// </summary>
        /// <param name="datas"></param>
        /// <returns></returns>
        protected System.Collections.Hashtable addExtServerData(System.Collections.Hashtable datas){
            // The session fields are added only when session data exists and the token is not
            // empty. Hashtable.Add throws if the caller has already put login_token or user_id
            // into datas.
            if (UserSessionModel.getInstance().data != null && UserSessionModel.getInstance().data.login_token != "") {
                datas.Add("login_token",UserSessionModel.getInstance().data.login_token);
                datas.Add("user_id",UserSessionModel.getInstance().data.user_id);
            }
            return datas;
        }    

        /// <summary>
        /// http请求
        /// </summary>
        private void  _request(string key, System.Collections.Hashtable datas, Action cb,Action beforeAction = null,bool isShowModalRun = true)
        {
            // The URL is VersionModel's GameServer value, a slash and the key, so VersionModel
            // data must be loaded before any request is made.
            string url = VersionModel.getInstance().data.GameServer+"/"+key;
            datas = addExtServerData(datas);
            // The modal opens only for keys not in the whitelist, and only when isShowModalRun is
            // true.
            if (!modalWhiteList.ContainsKey(key)) {
                if (isShowModalRun) {
                    ModuleManager.getInstance().openModule(WinEnum.HTTP_MODAL_VIEW,isShowModalRun);
                }
            }
           
            HttpClient.getInstance().post(url, datas, (bool issucc, string result) => {
                // These two calls run on every reply, success or failure, so the modal is closed
                // even when the request failed.
                GameEventManager.DispatchEvent("ONCE_DATA_UPDATE_FINISh",null);
                ModuleManager.getInstance().closeModule(WinEnum.HTTP_MODAL_VIEW);
                if(issucc){
                    // beforeAction runs before any command is dispatched, so it sees the model
                    // state from before this reply.
                    if (beforeAction != null) {
                        beforeAction();
                    }
                    if (GameConfig.isDebug){
                        Debug.Log("http url=>"+url);
                        Debug.Log("http result=>"+result);
                    }
                    // The reply must be a JSON array of objects with command and data fields. A
                    // body that is not JSON makes JsonMapper throw inside the callback, and cb is
                    // then never reached.
                    JsonData data  = JsonMapper.ToObject(result);
                    for (int i = 0; i < data.Count; i++) {
                        JsonData json_item = data[i];
                        string command = json_item["command"].ToString();
                        JsonData item = json_item["data"];
                        if (command == "command_key"){
                            Debug.Log("errorcode="+item);
                        }

                        // A listener's exception is logged and the loop moves on, so one failing
                        // command stops neither the remaining commands nor the final cb.
                        try {
                            ModelEventManager.DispatchEvent(command,item);
                        } catch (System.Exception ) {
                            Debug.Log(command+"=============error:"+item);
                        }
                        

                    } 
                    // cb runs only on success; on failure the user gets a confirm window instead
                    // and cb is never called.
                    cb();
                }else{
                    ModuleManager.ShowConfirmWindow("网络超时",()=>{
                        Debug.Log("heihei");
                    });
                }
        });
 
        }
    }
}
