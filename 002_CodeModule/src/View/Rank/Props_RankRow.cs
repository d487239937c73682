/*
 * Binds one ranking row's child widgets by name and fills them from a RankVo. Orders 1 to 3 get a
 * medal sprite. Higher orders hide the medal image, and every row shows its order, name and score.
 */
using BDFramework.UFlux.View.Props;
using Code.Lib;
using Code.Module.Model.Vo;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Module.View.Rank
{
    public class Props_RankRow : PropsBase
    {

        private Image rank_image;
        private Text rank_num;
        private Image avatar;
        private Text user_name;
        private Text distance;

        /// <summary>
        /// Each named child must exist under tp with the component type, or the lookup chain
        /// throws.
        /// </summary>
        public void init(GameObject tp)
        {
            rank_image = tp.transform.Find("rank_image").GetComponent<Image>();
            rank_num = tp.transform.Find("rank_num").GetComponent<Text>();
            avatar = tp.transform.Find("avatar").GetComponent<Image>();
            user_name = tp.transform.Find("user_name").GetComponent<Text>();
            distance = tp.transform.Find("distance").GetComponent<Text>();
        }


        public void updateData(RankVo vo)
        {
            // Orders above 3 hide the image. Orders 1 to 3 set a medal sprite. Zero or negative
            // leaves the image unchanged.
            if (vo.order > 3)
            {
                rank_image.gameObject.SetActive(false);
            }
            else if (vo.order >= 1 && vo.order <= 3)
            {
                rank_image.sprite = GameResourceManager.getRankOrderImage(vo.order);
            }
            rank_num.text = vo.order + "";
            user_name.text = vo.user_name;
            // Shows the score with a unit suffix: 1200 becomes "1200米".
            distance.text = vo.score + "米";
        }
    }
}
