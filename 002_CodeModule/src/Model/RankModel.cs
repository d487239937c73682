/*
 * Holds the ranking from index/rank/index, filled by UPDATE_USER_RANK commands. Each entry becomes
 * a RankVo: the player's own row goes to Data and every ranked row is appended to rank_list in
 * reply order.
 */
using Code.Module.Lib.Core;
using Code.Module.Model.Vo;
using Game.GameCore;
using Game.GameLib;
using static Game.GameLib.SdkCtrl;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Code.Module.Model
{
    public class RankModel : BaseModel<RankModel>, IBaseModel
    {
        protected string listenKey = "UPDATE_USER_RANK";

        private RankVo data;
        public List<RankVo> rank_list = new List<RankVo>();

        private long currScore;

        public RankVo Data
        {
            get
            {
                return data;
            }
        }

        public override void updateCommandData(JsonData obj)
        {
            RankVo rankVo = new RankVo();
            rankVo.initData(obj);
            // Rows with order zero or less are treated as the player's own entry and replace Data,
            // not added to the list.
            if (rankVo.order <= 0)
            {
                this.data = rankVo;
            }
            else
            {
                this.rank_list.Add(rankVo);
            }
        }

        public void API_RANK(Action cb)
        {
            // The list is cleared before the request, so rows from an earlier call never mix with
            // the new reply.
            this.rank_list.Clear();
            string url = "index/rank/index";
            var hashtable = new Hashtable();
            this.request(url, hashtable, () => {
                cb();
            },null,true);
        }

        public void initDataListener()
        {
            this.setDataListen(this.listenKey);
        }

        public override void initDataVo()
        {
            this.data = new RankVo();
        }
    }
}
