/*
 * Collects chat or system messages delivered under UPDATE_GAME_MSG and shows them as floating
 * messages, one per GAME_FixedUpdate event. The same tick counts down a 3-second timer. When it
 * runs out, it polls the server without the modal, and each ONCE_DATA_UPDATE_FINISh event restarts
 * the timer.
 */
using Code.Module.Lib.Core;
using Code.Module.Model.Vo;
using Game.GameCore;
using Game.GameLib;
using static Game.GameLib.SdkCtrl;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Code.Module.Model
{
    public class GameMsgModel: BaseModel<GameMsgModel>, IBaseModel
    {
        protected string listenKey = "UPDATE_GAME_MSG";

        private GameMsgVo datas;
        public  List<GameMsgVo> msgList = new List<GameMsgVo>();

        private long currScore;

        /// <summary>
        /// Each command entry appends one message, so a reply carrying five entries queues five
        /// messages.
        /// </summary>
        public override void updateCommandData(JsonData obj)
        {
            GameMsgVo msgVo = new GameMsgVo();
            msgVo.initData(obj);
            this.msgList.Add(msgVo);
        }

        private float run_update_time = 3;

        public void initDataListener()
        {
            this.setDataListen(this.listenKey);
            GameEventManager.AddEventListener(GameEvent.GAME_FixedUpdate, GAME_FixedUpdate);
            GameEventManager.AddEventListener(GameEvent.ONCE_DATA_UPDATE_FINISh, ONCE_DATA_UPDATE_FINISh);
        }

        private void ONCE_DATA_UPDATE_FINISh(object obj)
        {
            this.run_update_time = 3f;
        }

        /// <summary>
        /// Messages leave the list in arrival order. With a 0.02 s delta per tick, about 150 ticks
        /// pass between polls.
        /// </summary>
        private void GAME_FixedUpdate(object obj)
        {
            if (this.msgList.Count > 0)
            {
                GameMsgVo vo = msgList[0];
                this.msgList.RemoveAt(0);
                ModuleManager.getInstance().showFloatMsg(vo.msg);
            }

            if (this.run_update_time > 0)
            {
                this.run_update_time -= Time.deltaTime;
            }
            else
            {
                this.run_update_time = 3f;
                this.API_UPDATE_SYSMSG();
            }
        }


        /// <summary>
        /// Polls only after UserModel holds a non-zero user_id, meaning user data has arrived. New
        /// messages come back through updateCommandData.
        /// </summary>
        void API_UPDATE_SYSMSG()
        {
            if (UserModel.getInstance().Data.user_id != 0)
            {
                Debug.Log("heiheihei");
                string url = "index/System/index";
                var hashtable = new Hashtable();
                this.request(url, hashtable, () => { }, null, false);
            }
        }
    }
}
