/*
 * Holds the player's profile, filled by update_user commands, which then dispatch UPDATE_USER. It
 * also tracks the best score of the current run and sends it to the server. Login posts the
 * platform account fields. A user name saved from an earlier login replaces the platform name and
 * union id. On success, the server's user name is stored for next time.
 */
using Code.Lib;
using Code.Module.Lib.Core;
using Code.Module.Model.Vo;
using Game.GameCore;
using Game.GameLib;
using static Game.GameLib.SdkCtrl;
using LitJson;
using System;
using System.Collections;
using System.Text;
using UnityEngine;

namespace Code.Module.Model
{
    public class UserModel: BaseModel<UserModel>, IBaseModel
    {
        protected string listenKey = "update_user";

        private UserVo data;
        private long currScore;

        public UserVo Data
        {
            get
            {
                return data;
            }
        }

        public void clearScore()
        {
            this.currScore = 0;
        }

        /// <summary>
        /// Keeps only the highest score reported: reports of 50, 120 and 80 leave 120.
        /// </summary>
        public void updateCurrScore(int score)
        {
            if (this.currScore < score)
            {
                this.currScore = score;
            }
        }


        public void API_REWARD_AD_CHECK(Action cb)
        {
            string url = "index/user/check_ad";
            var hashtable = new Hashtable();
            this.request(url, hashtable, () => {
                cb();
            },  null, true);
        }

        /// <summary>
        /// The score is reset only in the success callback, so a failed send keeps it for a later
        /// retry.
        /// </summary>
        public void API_SendScore(Action cb)
        {
            Debug.LogError("API_SendScore===================================================" + currScore);
            string url = "index/user/score";
            var hashtable = new Hashtable();
            hashtable.Add("score", currScore);
            this.request(url, hashtable, () => {
                this.currScore = 0;
                cb();
            }, null, true);
        }

        public void initDataListener()
        {
            this.setDataListen(this.listenKey);
        }

        public override void initDataVo()
        {
            this.data = new UserVo();
        }

        public override void updateCommandData(JsonData obj)
        {
            this.data.initData(obj);
            GameEventManager.DispatchEvent("UPDATE_USER");
        }

        public void API_LOGIN(WeChatUserInfoVo vo, Action gameLoginCallback)
        {
            // A saved name overrides both userName and unionID. Because platform_uid is sent from
            // unionID, it changes too.
            string visual_userName = GamePlayerPrefs.GetString("user_name_x", "");
            if (visual_userName != null && visual_userName != "")
            {
                vo.userName = visual_userName;
                vo.unionID = visual_userName;
            }

            string url = "index/user/login";
            var hashtable = new Hashtable();
            hashtable.Add("userID", vo.userID);
            hashtable.Add("unionID", vo.unionID);
            hashtable.Add("userName", vo.userName);
            hashtable.Add("openID", vo.openID);
            hashtable.Add("userIcon", vo.userIcon);
            hashtable.Add("token", vo.token);
            hashtable.Add("is_visual", vo.isVisual);
            hashtable.Add("device_id", vo.device_id);
            hashtable.Add("channel", vo.channel);
            hashtable.Add("packet_name", vo.packet_name);
            hashtable.Add("invote_uid", vo.invote_uid);
            hashtable.Add("device_type", vo.device_type);
            hashtable.Add("platform_uid", vo.unionID);
            // Data.user_name is read after the reply's commands are dispatched, so it holds the
            // name the server just sent.
            this.request(url, hashtable, () => {
                GamePlayerPrefs.SetString("user_name_x", this.Data.user_name);
                gameLoginCallback();
            }, null, true);
        }
    }
}
