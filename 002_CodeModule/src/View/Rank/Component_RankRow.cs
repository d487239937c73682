/*
 * Rank list row component loaded from the Windows/Rank/Component/rank_row prefab; Open passes the
 * row's GameObject to Props.init, and updateData forwards a RankVo to Props.updateData.
 */
using BDFramework.UI;
using BDFramework.UFlux;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using Code.Lib;
using Code.Module.Lib;
using Code.Module.Model.Vo;

namespace Code.Module.View.Rank
{
	[Component ("Windows/Rank/Component/rank_row", false)]
	public class Component_RankRow : Component<Props_RankRow>
	{
		public override void Open()
		{
			base.Open();
			Props.init(Transform.gameObject);
		}

        public void updateData(RankVo vo)
        {
            Props.updateData(vo);
        }

	}
}
