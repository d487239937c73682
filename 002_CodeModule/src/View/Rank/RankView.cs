/*
 * Ranking window bound to WinEnum.Game_Rank. Init requests the ranking and builds the rows only in
 * the callback, after RankModel has been filled. Each loaded row is parented under the scroll
 * content and sized into the list. The close event listener is removed by BaseView.Destroy.
 */
using Code.Module.Lib;
using BDFramework.UFlux;
using BDFramework.UI;
using System.Collections.Generic;
using Game.GameLib;
using Code.Module.Model; 
using Game.GameCore;
using UnityEngine;
using Code.Lib;
using UnityEngine.UI;
using Code.Module.Lib.Core;

namespace Code.Module.View.Rank
{
    [UIAttribute((int) WinEnum.Game_Rank, "Windows/Rank/RankView")]
    public class RankView : BaseView
    {

        [TransformPath("bg/Scroll View/Viewport/Content")]
        private RectTransform  scrollContent;

        public RankView(string path) : base(path)
        {

        }


        public override void Init()
        {
            base.Init();
            initEvent();
            initView();
        }

        private void initView()
        {
            RankModel.getInstance().API_RANK(()=>{

                updateRankView();

            }); 
        }

        private void updateRankView()
        {
            List<RectTransform> all_child = new List<RectTransform>();
            Vector2 size_deta = Vector2.zero;
            foreach(var x in RankModel.getInstance().rank_list)
            {
                var row = new Component_RankRow();
                // Rows that failed to load are skipped, so they add no entry to the scroll layout.
                if (row.IsLoad)
                {
                    row.Transform.SetParent(scrollContent.transform);
                    row.Transform.localScale = Vector3.one;
                    row.Open();
                    // The first loaded row's size is used for every row. With an empty list it
                    // stays zero and an empty child list is passed on.
                    if (size_deta == Vector2.zero)
                    {
                        size_deta = row.Transform.GetComponent<Image>().rectTransform.sizeDelta;
                    }
                    all_child.Add(row.Transform.GetComponent<Image>().rectTransform);
                    row.updateData(x);
                }
            }
            // Runs once, after all rows are in place, so the content size covers every row.
            CalcScroll.updateScrollContext(size_deta,1,10f, all_child, scrollContent);
        }

        void initEvent()
        {
            // Registered through BaseView so it is removed when the view is destroyed.
            this.AddEventListener("CLICK_CLOSE_RANK", CLICK_CLOSE_RANK);
        }

        void CLICK_CLOSE_RANK(object obj)
        {
            ModuleManager.CLoseModule(WinEnum.Game_Rank);
        }


    }
}
