/*
 * Gameplay scene window. On Init it makes the main camera follow the Player transform and moves
 * the camera to y 2.815 while keeping its x and z. It then opens the HUD on top.
 * OPEN_GAMEUI_RESULT sends the score first and opens the result screen in the API callback.
 * Destroy removes the follow component so the camera stops tracking.
 */
using Game.Lib;
using Code.Module.Lib;
using UnityEngine.UI;
using UnityEngine;
using GameConfig = Game.GameConfig;
using BDFramework.UI;
using Game.GameCore;
using BDFramework.UFlux;

namespace Code.Module.View
{
	[UIAttribute((int)WinEnum.Game_View, //
		"Windows/Game/GameView")]
	public class GameView : BaseView 
	{
		[TransformPath("Player")]
		private Transform player;

		public GameView (string path): base(path)
		{
		}
		private void updateCamera()
		{
		}

		override public void Init ()
		{
			base.Init ();
			this.initView ();
			this.initEvent ();

			this.updateCamera ();

			Vector3 size = new Vector3 (
				Camera.main.transform.position.x,
				2.815f,

				Camera.main.transform.position.z 
			);

			Camera.main.transform.position = size;

            ModuleManager.OpenModule (WinEnum.GameUI_View);
			this.AddEventListener ("OPEN_GAMEUI_RESULT", OPEN_GAMEUI_RESULT);
		}
		private void OPEN_GAMEUI_RESULT(object obj)
		{
			// 调接口
			Code.Module.Model.UserModel.getInstance().API_SendScore(()=> {
				// Opened only inside the API_SendScore callback, so the result screen appears
				// after the score call completes.
				ModuleManager.OpenModule(WinEnum.Game_GameUI_Result);
			});
		}
		private void initView()  
		{
			// Reuses an existing FollowPlayer so reopening the view does not add a second
			// component to the camera.
			FollowPlayer fellowPlayer = Camera.main.GetComponent<FollowPlayer>();
			if (null == fellowPlayer) {
				fellowPlayer = Camera.main.gameObject.AddComponent<FollowPlayer> ();
			}
			fellowPlayer.PlayerObj = player.gameObject;
		}
		override public void Destroy ()
		{
			base.Destroy ();
			if (Camera.main.GetComponent<FollowPlayer>() != null) {
				GameObject.Destroy(Camera.main.gameObject.GetComponent<FollowPlayer>());
			}
		}

		private void initEvent()
		{

		}
	}
}
