using System;
using System.Collections.Generic;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Registers every generated binding with a domain. Call it after any hand-written redirections,
    /// since the first registration for a member wins.
    /// </summary>
    public class CLRBindings
    {
        // Left null: no Vector3 binder is registered, so the bindings take their boxed path.
        internal static ILRuntime.Runtime.Enviorment.ValueTypeBinder<UnityEngine.Vector3> s_UnityEngine_Vector3_Binding_Binder = null;

        public static void Initialize(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            Game_GameLib_SdkCtrl_Binding_WeChatUserInfoVo_Binding.Register(app);
            Game_Lib_Functions_Binding.Register(app);
        }
    }
}
