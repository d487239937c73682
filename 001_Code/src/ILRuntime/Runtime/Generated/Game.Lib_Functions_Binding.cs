/*
 * Registers redirections so that interpreted calls to three static Functions methods run these
 * handlers instead. Each handler takes its arguments off the interpreter stack, calls the real
 * method and pushes any result. Arguments sit in call order from esp-N up to esp-1, so each
 * handler reads the last parameter first. Reference arguments are resolved through __mStack and
 * freed, while numbers are read straight from the slot.
 */
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using System.Collections.Generic;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Game_Lib_Functions_Binding
    {
        /// <summary>
        /// Each method is matched by its exact parameter list, so an overload with other parameter
        /// types is not redirected by these lookups.
        /// </summary>
        public static void Register(AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            System.Type[] args;
            System.Type type = typeof(Game.Lib.Functions);

            args = new System.Type[] { typeof(UnityEngine.UI.Image), typeof(string) };
            method = type.GetMethod("loadWWWImage", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, loadWWWImage_0);

            args = new System.Type[] { typeof(UnityEngine.Camera), typeof(UnityEngine.Vector3) };
            method = type.GetMethod("WorldToUI", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, WorldToUI_1);

            args = new System.Type[] { typeof(float), typeof(int), typeof(System.Action) };
            method = type.GetMethod("doTweenDelay", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, doTweenDelay_2);
        }

        static StackObject* loadWWWImage_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // __ret points at the lowest argument slot. Since loadWWWImage returns nothing,
            // returning __ret drops both arguments from the stack.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @url = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The string is taken out of the slot before Free runs, so releasing the slot does not
            // lose the value passed on.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            UnityEngine.UI.Image @img = (UnityEngine.UI.Image)typeof(UnityEngine.UI.Image).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            global::Game.Lib.Functions.loadWWWImage(@img, @url);

            return __ret;
        }

        static StackObject* WorldToUI_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            UnityEngine.Vector3 @wPos = new UnityEngine.Vector3();
            // When a Vector3 value binder is registered, the vector is read straight from the
            // stack data into wPos. Otherwise it is fetched as a boxed object, converted, and the
            // slot freed.
            if (ILRuntime.Runtime.Generated.CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null)
            {
                ILRuntime.Runtime.Generated.CLRBindings.s_UnityEngine_Vector3_Binding_Binder.ParseValue(ref @wPos, __intp, ptr_of_this_method, __mStack, true);
            }
            else
            {
                @wPos = (UnityEngine.Vector3)typeof(UnityEngine.Vector3).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
                __intp.Free(ptr_of_this_method);
            }

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            UnityEngine.Camera @camera = (UnityEngine.Camera)typeof(UnityEngine.Camera).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = global::Game.Lib.Functions.WorldToUI(@camera, @wPos);
            // The result leaves the same way it came in. With the binder it is written into __ret
            // in place and one slot is counted; without it, PushObject stores it.
            if (ILRuntime.Runtime.Generated.CLRBindings.s_UnityEngine_Vector3_Binding_Binder != null)
            {
                ILRuntime.Runtime.Generated.CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                return __ret + 1;
            }
            else
            {
                return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
            }
        }

        /// <summary>
        /// Redirection for doTweenDelay(delayedTimer, loopTimes, cb). cb is at esp-1, loopTimes at
        /// esp-2 and delayedTimer at esp-3. The method returns void, so nothing is pushed.
        /// </summary>
        static StackObject* doTweenDelay_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Three argument slots lie below esp, and returning this pointer removes all three.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Action @cb = (System.Action)typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The int and the float are held in the slot itself, so there is nothing to free.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @loopTimes = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            // The float's bits are stored in Value, so they are reinterpreted through a float
            // pointer rather than converted. Reading Value as an int would give the raw bit
            // pattern instead of the number.
            System.Single @delayedTimer = *(float*)&ptr_of_this_method->Value;

            global::Game.Lib.Functions.doTweenDelay(@delayedTimer, @loopTimes, @cb);

            return __ret;
        }

    }
}
