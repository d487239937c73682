/*
 * Checks that CLRBindings.Initialize fills a fresh Domain's redirect and field maps, and that
 * calls made through that Domain behave like direct calls. The one test counts the registered
 * entries. It runs doTweenDelay through a redirect while ticking PlayerLoop, and compares a
 * WorldToUI call made through the binding with a direct one. It then drives the Vo's string, bool
 * and long fields through each of the four field accessors the Domain offers.
 */
using System;
using System.Linq;
using System.Reflection;
using Game.Lib;
using ILRuntime.Runtime.Generated;
using UnityEngine;
using Xunit;
using Domain = ILRuntime.Runtime.Enviorment.AppDomain;
using Vo = Game.GameLib.SdkCtrl.WeChatUserInfoVo;

namespace Tests
{
    public class BindingTests
    {
        /// <summary>L15: CLRBindings registers the Functions redirections, the vo constructor and its fields; calls through them reach the code.</summary>
        [Fact]
        public void GeneratedBindingsReachTheCode()
        {
            var app = new Domain();
            CLRBindings.Initialize(app);
            // These counts pin the whole binding set, so adding or removing a generated binding
            // means changing them here too.
            Assert.Equal(4, app.RedirectMap.Count);
            Assert.Equal(12, app.FieldGetterMap.Count);
            Assert.Equal(12, app.FieldSetterMap.Count);
            Assert.Equal(12, app.FieldBindingMap.Count);

            int n = 0;
            // With delay 0.1 and count 2, the tick counts below bound the calls: none within 3
            // ticks, the first within 7 and the second within 37.
            app.Invoke(typeof(Functions).GetMethod("doTweenDelay"), 0.1f, 2, (Action)(() => n++));
            for (int i = 0; i < 3; i++) PlayerLoop.Tick();
            Assert.Equal(0, n);
            for (int i = 0; i < 4; i++) PlayerLoop.Tick();
            Assert.Equal(1, n);
            for (int i = 0; i < 30; i++) PlayerLoop.Tick();
            Assert.Equal(2, n);

            Assert.NotNull(BDFramework.UFlux.UIManager.Inst.Root);
            // The camera is tagged MainCamera and destroyed in finally, so no extra main camera is
            // left behind for other tests.
            var go = new GameObject("cam", typeof(Camera)) { tag = "MainCamera" };
            try
            {
                go.transform.position = new Vector3(1, 2, -10);
                var cam = go.GetComponent<Camera>();
                var p = new Vector3(3, -1, 5);
                object viaBinding = app.Invoke(typeof(Functions).GetMethod("WorldToUI"), cam, p);
                Assert.Equal(Functions.WorldToUI(cam, p), viaBinding);
                Assert.NotEqual(Vector3.zero, viaBinding);
            }
            finally { UnityEngine.Object.Destroy(go); }

            // The constructor also goes through the binding, and IsType checks that it returns
            // exactly a Vo.
            var vo = Assert.IsType<Vo>(app.Invoke(typeof(Vo).GetConstructor(Type.EmptyTypes)));
            // Each string field among the bound getters is written with its own name, read back
            // three ways, then overwritten with a "2" suffix. A binding that mixed up two fields
            // would fail here.
            foreach (FieldInfo f in app.FieldGetterMap.Keys.Where(f => f.FieldType == typeof(string)))
            {
                app.SetFieldValue(f, vo, f.Name);
                Assert.Equal(f.Name, f.GetValue(vo));
                Assert.Equal(f.Name, app.GetFieldValue(f, vo));
                Assert.Equal(f.Name, app.CopyFieldToStack(f, vo));
                app.AssignFieldFromStack(f, vo, f.Name + "2");
                Assert.Equal(f.Name + "2", f.GetValue(vo));
            }
            FieldInfo visual = typeof(Vo).GetField("isVisual"), uid = typeof(Vo).GetField("invote_uid");
            app.SetFieldValue(visual, vo, true);
            Assert.True(vo.isVisual);
            Assert.Equal(true, app.CopyFieldToStack(visual, vo));
            app.AssignFieldFromStack(visual, vo, false);
            Assert.Equal(false, app.GetFieldValue(visual, vo));

            // invote_uid is a long field, so a boxed int is rejected with InvalidCastException and
            // callers must pass 7L. The value 1L << 40 checks that numbers above the int range
            // survive.
            Assert.Throws<InvalidCastException>(() => app.SetFieldValue(uid, vo, 7));
            app.SetFieldValue(uid, vo, 7L);
            Assert.Equal(7L, app.GetFieldValue(uid, vo));
            app.AssignFieldFromStack(uid, vo, 1L << 40);
            Assert.Equal(1L << 40, vo.invote_uid);
            Assert.Equal(1L << 40, app.CopyFieldToStack(uid, vo));
        }
    }
}
