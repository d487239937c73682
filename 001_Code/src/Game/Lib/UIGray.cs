using UnityEngine;
using UnityEngine.UI;

namespace Game.Lib
{
    /// <summary>
    /// Grays a picture out by tinting it gray; Recovery tints it white again.
    /// </summary>
    public class UIGray
    {
        public static void SetUIGray(Image img)
        {
            img.color = Color.gray;
        }
        public static void Recovery(Image img)
        {
            img.color = Color.white;
        }
        public static void SetUIGray(SpriteRenderer img)
        {
            img.color = Color.gray;
        }
        public static void Recovery(SpriteRenderer img)
        {
            img.color = Color.white;
        }
    }
}
