/*
 * Registers interpreter accessors for WeChatUserInfoVo so that code run by ILRuntime can read and
 * write its twelve fields and create it through the parameterless constructor. Register looks up
 * each field and hands the AppDomain four static functions for it. The getter and setter work on
 * boxed objects. The CopyToStack and AssignFromStack pair move the value between the field and the
 * interpreter's StackObject slots. String fields are carried through the managed object list
 * __mStack, while the bool and long fields are packed straight into the slot's value. None of the
 * other methods here is referenced except by Register, so nothing reaches them until Register has
 * run on an AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Declared unsafe because the stack functions read and write through StackObject pointers.
    /// </summary>
    unsafe class Game_GameLib_SdkCtrl_Binding_WeChatUserInfoVo_Binding
    {
        /// <summary>
        /// Each field is looked up by exact name with Public, Instance, Static and DeclaredOnly, so
        /// only fields declared on WeChatUserInfoVo itself are found, never inherited ones. Each
        /// returned FieldInfo is the key under which the four functions with the matching numeric
        /// suffix are registered.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;      
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Game.GameLib.SdkCtrl.WeChatUserInfoVo);
            // The suffixes 0 to 11 only keep the generated names apart. Each group must pair a
            // FieldInfo with the functions of that same field, because the casts inside them name
            // the field directly and a mismatch would read or write the wrong member.
            field = type.GetField("userName", flag);
            app.RegisterCLRFieldGetter(field, get_userName_0);
            app.RegisterCLRFieldSetter(field, set_userName_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_userName_0, AssignFromStack_userName_0);
            field = type.GetField("unionID", flag);
            app.RegisterCLRFieldGetter(field, get_unionID_1);
            app.RegisterCLRFieldSetter(field, set_unionID_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_unionID_1, AssignFromStack_unionID_1);
            field = type.GetField("userID", flag);
            app.RegisterCLRFieldGetter(field, get_userID_2);
            app.RegisterCLRFieldSetter(field, set_userID_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_userID_2, AssignFromStack_userID_2);
            field = type.GetField("openID", flag);
            app.RegisterCLRFieldGetter(field, get_openID_3);
            app.RegisterCLRFieldSetter(field, set_openID_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_openID_3, AssignFromStack_openID_3);
            field = type.GetField("userIcon", flag);
            app.RegisterCLRFieldGetter(field, get_userIcon_4);
            app.RegisterCLRFieldSetter(field, set_userIcon_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_userIcon_4, AssignFromStack_userIcon_4);
            field = type.GetField("token", flag);
            app.RegisterCLRFieldGetter(field, get_token_5);
            app.RegisterCLRFieldSetter(field, set_token_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_token_5, AssignFromStack_token_5);
            // isVisual is the one bool field, so its stack functions store it as an integer in the
            // slot rather than as an object in __mStack.
            field = type.GetField("isVisual", flag);
            app.RegisterCLRFieldGetter(field, get_isVisual_6);
            app.RegisterCLRFieldSetter(field, set_isVisual_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_isVisual_6, AssignFromStack_isVisual_6);
            field = type.GetField("device_id", flag);
            app.RegisterCLRFieldGetter(field, get_device_id_7);
            app.RegisterCLRFieldSetter(field, set_device_id_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_device_id_7, AssignFromStack_device_id_7);
            field = type.GetField("channel", flag);
            app.RegisterCLRFieldGetter(field, get_channel_8);
            app.RegisterCLRFieldSetter(field, set_channel_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_channel_8, AssignFromStack_channel_8);
            field = type.GetField("packet_name", flag);
            app.RegisterCLRFieldGetter(field, get_packet_name_9);
            app.RegisterCLRFieldSetter(field, set_packet_name_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_packet_name_9, AssignFromStack_packet_name_9);
            // invote_uid is the one long field; its stack functions keep all 64 bits in the slot
            // instead of going through __mStack.
            field = type.GetField("invote_uid", flag);
            app.RegisterCLRFieldGetter(field, get_invote_uid_10);
            app.RegisterCLRFieldSetter(field, set_invote_uid_10);
            app.RegisterCLRFieldBinding(field, CopyToStack_invote_uid_10, AssignFromStack_invote_uid_10);
            field = type.GetField("device_type", flag);
            app.RegisterCLRFieldGetter(field, get_device_type_11);
            app.RegisterCLRFieldSetter(field, set_device_type_11);
            app.RegisterCLRFieldBinding(field, CopyToStack_device_type_11, AssignFromStack_device_type_11);
            // An empty argument array makes GetConstructor select the public parameterless
            // constructor. Its redirection sends interpreted construction of this type to Ctor_0.
            args = new Type[]{};
            MethodBase method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);

        }


        /// <summary>
        /// Receives the instance boxed as object and returns the field. o must be a
        /// WeChatUserInfoVo: any other type makes the cast throw InvalidCastException, and a null o
        /// throws NullReferenceException on the field access.
        /// </summary>
        static object get_userName_0(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userName;
        }

        /// <summary>
        /// Reads the field first and then pushes it at __ret with PushObject. The pointer
        /// PushObject gives back becomes the new stack top for the interpreter.
        /// </summary>
        static StackObject* CopyToStack_userName_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v stores null in the field, while a v that is not a string makes the cast throw
        /// InvalidCastException.
        /// </summary>
        static void set_userName_0(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userName = (System.String)v;
        }

        /// <summary>
        /// Turns the slot at ptr_of_this_method into an object through __mStack and lets
        /// CheckCLRTypes convert it to String before storing it. The same pointer is returned, so
        /// this function neither moves the stack top nor frees the slot itself.
        /// </summary>
        static StackObject* AssignFromStack_userName_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @userName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userName = @userName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// unionID uses four string accessors of the same shape as userName, and only the field
        /// touched differs. A change to the field's type would need all four edited together, along
        /// with the cast in the setter.
        /// </summary>
        static object get_unionID_1(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).unionID;
        }

        static StackObject* CopyToStack_unionID_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).unionID;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_unionID_1(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).unionID = (System.String)v;
        }

        static StackObject* AssignFromStack_unionID_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // If CheckCLRTypes yields an object that is not a string, the cast throws
            // InvalidCastException before the field is touched, so the instance keeps its old
            // value.
            System.String @unionID = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).unionID = @unionID;
            return ptr_of_this_method;
        }

        /// <summary>
        /// userID is a string, so the getter returns the field's reference as it stands, with no
        /// boxing.
        /// </summary>
        static object get_userID_2(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userID;
        }

        static StackObject* CopyToStack_userID_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userID;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_userID_2(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userID = (System.String)v;
        }

        /// <summary>
        /// Same conversion path as the other string fields: slot to object through __mStack, then
        /// CheckCLRTypes, then the String cast.
        /// </summary>
        static StackObject* AssignFromStack_userID_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @userID = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userID = @userID;
            return ptr_of_this_method;
        }

        /// <summary>
        /// openID is read and written exactly like userName, through the boxed pair and the stack
        /// pair.
        /// </summary>
        static object get_openID_3(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).openID;
        }

        static StackObject* CopyToStack_openID_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).openID;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_openID_3(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).openID = (System.String)v;
        }

        static StackObject* AssignFromStack_openID_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @openID = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).openID = @openID;
            return ptr_of_this_method;
        }

        /// <summary>
        /// userIcon follows the string pattern; the getter and CopyToStack both return the stored
        /// reference, so no copy of the text is made.
        /// </summary>
        static object get_userIcon_4(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userIcon;
        }

        static StackObject* CopyToStack_userIcon_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_userIcon_4(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userIcon = (System.String)v;
        }

        static StackObject* AssignFromStack_userIcon_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @userIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).userIcon = @userIcon;
            return ptr_of_this_method;
        }

        /// <summary>
        /// token follows the string pattern. Because the getter returns the reference held by the
        /// instance, a later write through set_token_5 or AssignFromStack_token_5 replaces the
        /// field but leaves earlier returned strings unchanged.
        /// </summary>
        static object get_token_5(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).token;
        }

        static StackObject* CopyToStack_token_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).token;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_token_5(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).token = (System.String)v;
        }

        static StackObject* AssignFromStack_token_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @token = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).token = @token;
            return ptr_of_this_method;
        }

        /// <summary>
        /// The bool is boxed on return, so each call allocates a new box holding true or false.
        /// </summary>
        static object get_isVisual_6(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).isVisual;
        }

        /// <summary>
        /// A bool is written as an Integer slot: true becomes 1 and false becomes 0. Returning
        /// __ret + 1 marks one slot as used, and nothing is added to __mStack.
        /// </summary>
        static StackObject* CopyToStack_isVisual_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).isVisual;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

        /// <summary>
        /// v must be a boxed bool. Unboxing a null v throws NullReferenceException, and a boxed int
        /// such as 1 throws InvalidCastException.
        /// </summary>
        static void set_isVisual_6(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).isVisual = (System.Boolean)v;
        }

        /// <summary>
        /// Only an exact 1 reads as true. A slot value of 1 gives true and 0 gives false, and any
        /// other integer, such as 2, also gives false.
        /// </summary>
        static StackObject* AssignFromStack_isVisual_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Boolean @isVisual = ptr_of_this_method->Value == 1;
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).isVisual = @isVisual;
            return ptr_of_this_method;
        }

        /// <summary>
        /// device_id is a plain string field handled like userName.
        /// </summary>
        static object get_device_id_7(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_id;
        }

        static StackObject* CopyToStack_device_id_7(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_id;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_device_id_7(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_id = (System.String)v;
        }

        static StackObject* AssignFromStack_device_id_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @device_id = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_id = @device_id;
            return ptr_of_this_method;
        }

        /// <summary>
        /// channel uses the same string accessors; the value is taken from __mStack through the
        /// slot, never from the slot's own number.
        /// </summary>
        static object get_channel_8(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).channel;
        }

        static StackObject* CopyToStack_channel_8(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).channel;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_channel_8(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).channel = (System.String)v;
        }

        static StackObject* AssignFromStack_channel_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @channel = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).channel = @channel;
            return ptr_of_this_method;
        }

        /// <summary>
        /// packet_name follows the string pattern unchanged.
        /// </summary>
        static object get_packet_name_9(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).packet_name;
        }

        static StackObject* CopyToStack_packet_name_9(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).packet_name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_packet_name_9(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).packet_name = (System.String)v;
        }

        static StackObject* AssignFromStack_packet_name_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @packet_name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).packet_name = @packet_name;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the long boxed as object, so interpreted callers on this path receive a new box
        /// on each read.
        /// </summary>
        static object get_invote_uid_10(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).invote_uid;
        }

        /// <summary>
        /// v must be a boxed Int64. A boxed Int32 such as 5 throws InvalidCastException even though
        /// the number would fit, and a null v throws NullReferenceException.
        /// </summary>
        static void set_invote_uid_10(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).invote_uid = (System.Int64)v;
        }

        /// <summary>
        /// Marks the slot as Long and writes all 64 bits through a long pointer starting at Value.
        /// A number such as 5000000000, which is beyond int range, is therefore kept whole when
        /// AssignFromStack reads it back the same way. One slot is used.
        /// </summary>
        static StackObject* CopyToStack_invote_uid_10(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).invote_uid;
            __ret->ObjectType = ObjectTypes.Long;
            *(long*)&__ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Reads the 64 bits from the same address that CopyToStack writes to. ObjectType is not
        /// checked, so the slot is trusted to hold a long.
        /// </summary>
        static StackObject* AssignFromStack_invote_uid_10(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int64 @invote_uid = *(long*)&ptr_of_this_method->Value;
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).invote_uid = @invote_uid;
            return ptr_of_this_method;
        }

        /// <summary>
        /// device_type is the last string field and uses the same four-function pattern.
        /// </summary>
        static object get_device_type_11(ref object o)
        {
            return ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_type;
        }

        static StackObject* CopyToStack_device_type_11(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_type;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_device_type_11(ref object o, object v)
        {
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_type = (System.String)v;
        }

        static StackObject* AssignFromStack_device_type_11(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @device_type = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Game.GameLib.SdkCtrl.WeChatUserInfoVo)o).device_type = @device_type;
            return ptr_of_this_method;
        }


        /// <summary>
        /// Handles the parameterless constructor. Minus(__esp, 0) leaves __ret at the current top
        /// because no arguments are consumed, and the new instance is pushed there. isNewObj is not
        /// read, so every call takes the same path.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new global::Game.GameLib.SdkCtrl.WeChatUserInfoVo();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
