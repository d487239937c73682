using System.Reflection;
using BDFramework.UFlux;
using BDFramework.UI;
using Game.GameCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The first commit's window module (assembly Code), driven in-process frame by frame.</summary>
    public class ModuleTests
    {
        // Code and CodeModule both hold Code.Module.ModuleManager: reach Code's through WinEnum, which only Code holds.
        static readonly Assembly Code = typeof(WinEnum).Assembly;
        static dynamic M
        {
            get { return Code.GetType("Code.Module.ModuleManager").GetMethod("getInstance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null); }
        }

        public ModuleTests() { UIManager.Inst.RegisterWindows(Code.GetTypes()); }

        /// <summary>One frame as GameStart runs it: the loop, then GAME_FixedUpdate for the views.</summary>
        static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                PlayerLoop.Tick();
                GameEventManager.DispatchEvent("GAME_FixedUpdate", null);
            }
        }

        static Transform Win(WinEnum key)
        {
            var w = UIManager.Inst.GetWindow((int)key) as AWindow;
            return w == null || !w.Transform.gameObject.activeSelf ? null : w.Transform;
        }

        /// <summary>J4: GameView hands its Player to a FollowPlayer on the main camera, which keeps level with the
        /// rocket as it flies; closing the view takes the follower off and drops the rocket.</summary>
        [Fact]
        public void GameViewCameraFollowsThePlayer()
        {
            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.AddComponent<Camera>();
            M.openModule(WinEnum.Game_View);
            Assert.Same(Win(WinEnum.Game_View).Find("Player").gameObject, cam.GetComponent<FollowPlayer>().PlayerObj);
            Assert.Equal(2.815f, cam.transform.position.y);
            Frames(1);
            GameEventManager.DispatchEvent("update_init_rocket_power_val", 10f);
            GameEventManager.DispatchEvent("update_init_light_val", 5f);
            GameEventManager.DispatchEvent("GAME_START", null);
            Frames(50);
            float x = Player.Instance.transform.position.x;
            Assert.InRange(x, 9.9f, 10.1f);
            Assert.Equal(x, cam.transform.position.x);
            M.closeModule(WinEnum.Game_View);
            M.closeModule(WinEnum.GameUI_View);
            Assert.Null(cam.GetComponent<FollowPlayer>());
            Object.Destroy(cam);
        }

        /// <summary>J9: the HTTP modal's spinner keeps still for the first 0.5 s, then turns; closing unloads it, and a later show loads it again.</summary>
        [Fact]
        public void HttpModalSpinnerTurnsAfterHalfASecond()
        {
            M.openModule(WinEnum.HTTP_MODAL_VIEW);
            Transform loading = Win(WinEnum.HTTP_MODAL_VIEW).Find("bg/loading");
            Frames(25);
            Assert.Equal(0f, loading.localEulerAngles.z);
            Frames(3);
            Assert.NotEqual(0f, loading.localEulerAngles.z);
            M.closeModule(WinEnum.HTTP_MODAL_VIEW);
            Assert.Null(UIManager.Inst.GetWindow((int)WinEnum.HTTP_MODAL_VIEW));

            dynamic ctrl = System.Activator.CreateInstance(Code.GetType("Code.Module.Controller.HttpModalController"), WinEnum.HTTP_MODAL_VIEW);
            ctrl.show();
            ctrl.close();
            ctrl.show();
            Assert.NotNull(Win(WinEnum.HTTP_MODAL_VIEW));
            ctrl.close();
        }

        /// <summary>J9: the game modal stays until CLOSE_GAME_MODAL, which closes and unloads it.</summary>
        [Fact]
        public void GameModalClosesOnItsEvent()
        {
            M.openModule(WinEnum.GameModalView);
            Frames(5);
            Assert.NotNull(Win(WinEnum.GameModalView));
            GameEventManager.DispatchEvent("CLOSE_GAME_MODAL", null);
            Assert.Null((object)M.getModuleWindow(WinEnum.GameModalView));
            Assert.Null(UIManager.Inst.GetWindow((int)WinEnum.GameModalView));
        }

        /// <summary>J9: the upgrades open over the open windows; a full-screen window (main, login) closes all others.</summary>
        [Fact]
        public void FullScreenWindowsCloseTheOthers()
        {
            M.openModule(WinEnum.Game_Login_View);
            M.openModule(WinEnum.Game_Strong_View);
            Assert.NotNull(Win(WinEnum.Game_Login_View));
            Assert.NotNull(Win(WinEnum.Game_Strong_View));
            M.openModule(WinEnum.Game_Main_View);
            Assert.NotNull(Win(WinEnum.Game_Main_View));
            Assert.Null(Win(WinEnum.Game_Login_View));
            Assert.Null((object)M.getModuleWindow(WinEnum.Game_Strong_View));
            Assert.Null(UIManager.Inst.GetWindow((int)WinEnum.Game_Strong_View));
            M.openModule(WinEnum.Game_Login_View);
            Assert.Null(Win(WinEnum.Game_Main_View));
            M.closeModule(WinEnum.Game_Login_View);
        }

        /// <summary>J8: float messages scroll one at a time, in order, for 6 s each; then the border hides.</summary>
        [Fact]
        public void FloatMessagesScrollOneAtATime()
        {
            M.showFloatMsg("one");
            M.showFloatMsg("two");
            Transform prompt = Win(WinEnum.PromptView);
            Transform border = prompt.Find("float_game_msg_border");
            Text desc = border.Find("Scroll View/Viewport/Content/desc").GetComponent<Text>();
            Frames(1);
            Assert.Equal("one", desc.text);
            Assert.Equal(2, desc.transform.parent.childCount);
            Frames(295);
            Assert.Equal("one", desc.text);
            Frames(10);
            Assert.Equal("two", desc.text);
            Assert.Equal(2, desc.transform.parent.childCount);
            Assert.True(border.gameObject.activeSelf);
            Frames(300);
            Assert.False(border.gameObject.activeSelf);
            Assert.Equal(1, desc.transform.parent.childCount);
            M.closeModule(WinEnum.PromptView);
        }
    }
}
