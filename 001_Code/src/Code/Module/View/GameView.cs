/*
 * The play-scene window. On Init it binds the main camera's FollowPlayer to the Player transform,
 * moves the camera to a fixed height and opens the HUD. On OPEN_GAMEUI_RESULT it sends the score
 * through UserModel and opens the result window in the callback. Destroy removes the FollowPlayer
 * component from the camera.
 */
using Code.Lib;
using Code.Module.Lib;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using UnityEngine;

namespace Code.Module.View
{
    /// <summary>
    /// 游戏 
    /// </summary>
    [UI((int)WinEnum.Game_View, "Windows/Game/GameView")]
    public class GameView : BaseView
    {
        [TransformPath("Player")]
        private Transform player;
        public GameView(string path) : base(path)
        {
        }
        private void updateCamera()
        {
        }
        public override void Init()
        {
            base.Init();
            initView();
            initEvent();
            updateCamera();

            // Only the camera's y is set, to 2.815; x and z keep their current values.
            Vector3 v3 = new Vector3(Camera.main.transform.position.x, 2.815f, Camera.main.transform.position.z);

            Camera.main.transform.position = v3;

            // The HUD opens after this view, so ModuleManager's last_module_key then points at the
            // HUD.
            ModuleManager.OpenModule(WinEnum.GameUI_View);

            AddEventListener("OPEN_GAMEUI_RESULT", OPEN_GAMEUI_RESULT);
        }

        private void OPEN_GAMEUI_RESULT(object obj)
        {
            // The result window opens only once the score send calls back.
            Lib.Core.BaseModel<Model.UserModel>.getInstance().API_SendScore(() =>
            {
                ModuleManager.OpenModule(WinEnum.Game_GameUI_Result);
            });
            
        }

        private void initView()
        {
            FollowPlayer followPlayer = Camera.main.GetComponent<FollowPlayer>();
            // An existing FollowPlayer is reused, so a repeated Init does not add a second one.
            if (followPlayer == null)
            {
                followPlayer = Camera.main.gameObject.AddComponent<FollowPlayer>();
            }
            followPlayer.PlayerObj = player.gameObject;
        }
        public override void Destroy()
        {
            base.Destroy();
            // Removing the component stops the camera from following a player whose view is gone.
            if (Camera.main.GetComponent<FollowPlayer>() != null)
            {
                GameObject.Destroy(Camera.main.gameObject.GetComponent<FollowPlayer>());
            }
        }
        private void initEvent()
        {

        }
    }
}
