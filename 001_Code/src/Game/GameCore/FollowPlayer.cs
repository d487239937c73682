using UnityEngine;

namespace Game.GameCore
{
    /// <summary>
    /// Camera component: keeps the camera level with the player along x.
    /// </summary>
    public class FollowPlayer : MonoBehaviour
    {
        public GameObject PlayerObj;

        void LateUpdate()
        {
            if (PlayerObj != null)
            {
                Vector3 pos = transform.position;
                transform.position = new Vector3(PlayerObj.transform.position.x, pos.y, pos.z);
            }
        }
    }
}
