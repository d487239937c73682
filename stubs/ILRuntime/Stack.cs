// Stand-in for the ILRuntime interpreter's API: the interpreter itself is not rebuilt. This file holds
// the stack slot layout, the interpreter object that owns a stack, the CLR method handle and the
// value conversion helper that generated bindings use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Stack
{
    public enum ObjectTypes
    {
        Null,
        Integer,
        Long,
        Float,
        Double,
        StackObjectReference,
        StaticFieldReference,
        ValueTypeObjectReference,
        ValueTypeDescriptor,
        Object,
        FieldReference,
        ArrayReference,
    }

    /// <summary>
    /// One interpreter stack slot. Integer keeps its value in Value, Float keeps the float bits in
    /// Value, and Long and Double span Value and ValueLow. Object keeps an index into the managed stack.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StackObject
    {
        public ObjectTypes ObjectType;
        public int Value;
        public int ValueLow;

        /// <summary>
        /// Reads the slot as a CLR value: an int, long, float or double for the numeric kinds, the
        /// managed stack entry for Object and null for Null. Other kinds are not supported here.
        /// </summary>
        public static unsafe object ToObject(StackObject* esp, ILRuntime.Runtime.Enviorment.AppDomain domain, IList<object> mStack)
        {
            switch (esp->ObjectType)
            {
                case ObjectTypes.Null:
                    return null;
                case ObjectTypes.Integer:
                    return esp->Value;
                case ObjectTypes.Long:
                    return *(long*)&esp->Value;
                case ObjectTypes.Float:
                    return *(float*)&esp->Value;
                case ObjectTypes.Double:
                    return *(double*)&esp->Value;
                case ObjectTypes.Object:
                    return mStack[esp->Value];
                default:
                    throw new NotSupportedException("Stack slot kind " + esp->ObjectType + " is not supported by the stand-in.");
            }
        }
    }
}

namespace ILRuntime.Runtime.Intepreter
{
    /// <summary>
    /// Owns one stack of slots (a pinned array, so pointers into it stay valid) and the managed stack
    /// that Object slots index into. Nothing is interpreted.
    /// </summary>
    public unsafe class ILIntepreter
    {
        readonly StackObject[] slots;
        readonly List<object> mStack = new List<object>();

        public ILIntepreter(ILRuntime.Runtime.Enviorment.AppDomain domain, int stackSize = 256)
        {
            AppDomain = domain;
            slots = GC.AllocateArray<StackObject>(stackSize, true);
            StackBase = (StackObject*)Unsafe.AsPointer(ref MemoryMarshal.GetArrayDataReference(slots));
        }

        public ILRuntime.Runtime.Enviorment.AppDomain AppDomain { get; private set; }

        /// <summary>The first slot of the stack.</summary>
        public StackObject* StackBase { get; private set; }

        public int StackSize { get { return slots.Length; } }

        /// <summary>The objects that Object slots point at by index.</summary>
        public IList<object> ManagedStack { get { return mStack; } }

        public static StackObject* Minus(StackObject* a, int b)
        {
            return a - b;
        }

        /// <summary>
        /// Writes obj at esp and returns esp + 1. A non-null obj becomes an Object slot whose Value is
        /// its index in mStack (it is appended there). null becomes a Null slot.
        /// </summary>
        public static StackObject* PushObject(StackObject* esp, IList<object> mStack, object obj, bool isBox = false)
        {
            if (obj != null)
            {
                esp->ObjectType = ObjectTypes.Object;
                esp->Value = mStack.Count;
                mStack.Add(obj);
            }
            else
            {
                esp->ObjectType = ObjectTypes.Null;
                esp->Value = 0;
            }
            esp->ValueLow = 0;
            return esp + 1;
        }

        /// <summary>
        /// Releases what an Object slot holds: the managed entry is removed when it is the last one and
        /// cleared otherwise, and the slot becomes Null. Numeric slots are left as they are.
        /// </summary>
        public void Free(StackObject* esp)
        {
            if (esp->ObjectType != ObjectTypes.Object && esp->ObjectType != ObjectTypes.FieldReference && esp->ObjectType != ObjectTypes.ArrayReference)
                return;
            int idx = esp->Value;
            if (idx == mStack.Count - 1)
                mStack.RemoveAt(idx);
            else if (idx >= 0 && idx < mStack.Count)
                mStack[idx] = null;
            esp->ObjectType = ObjectTypes.Null;
            esp->Value = 0;
            esp->ValueLow = 0;
        }
    }
}

namespace ILRuntime.CLR.Method
{
    /// <summary>The CLR method a redirection is called for.</summary>
    public class CLRMethod
    {
        public CLRMethod(MethodBase method)
        {
            MethodInfo = method as MethodInfo;
            ConstructorInfo = method as ConstructorInfo;
        }

        public MethodInfo MethodInfo { get; private set; }

        public ConstructorInfo ConstructorInfo { get; private set; }

        public bool IsConstructor { get { return ConstructorInfo != null; } }
    }
}

namespace ILRuntime.CLR.Utils
{
    public static class Extensions
    {
        /// <summary>
        /// Converts a value read from the stack to the CLR type: null and values already of the type
        /// pass unchanged, an integer becomes a bool (true only for 1), a narrower integer, a char or
        /// an enum (wrapping, not checked), and a number becomes a float or double. Anything else is
        /// returned unchanged and the caller's cast decides.
        /// </summary>
        public static object CheckCLRTypes(this Type type, object obj)
        {
            if (obj == null || type == null || type.IsInstanceOfType(obj))
                return obj;
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                type = underlying;
            if (!obj.GetType().IsPrimitive)
                return obj;
            if (type.IsEnum)
                return Enum.ToObject(type, ToInt64(obj));
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return ToInt64(obj) == 1;
                case TypeCode.Char: return unchecked((char)ToInt64(obj));
                case TypeCode.SByte: return unchecked((sbyte)ToInt64(obj));
                case TypeCode.Byte: return unchecked((byte)ToInt64(obj));
                case TypeCode.Int16: return unchecked((short)ToInt64(obj));
                case TypeCode.UInt16: return unchecked((ushort)ToInt64(obj));
                case TypeCode.Int32: return unchecked((int)ToInt64(obj));
                case TypeCode.UInt32: return unchecked((uint)ToInt64(obj));
                case TypeCode.Int64: return ToInt64(obj);
                case TypeCode.UInt64: return unchecked((ulong)ToInt64(obj));
                case TypeCode.Single: return Convert.ToSingle(obj, CultureInfo.InvariantCulture);
                case TypeCode.Double: return Convert.ToDouble(obj, CultureInfo.InvariantCulture);
                default: return obj;
            }
        }

        static long ToInt64(object obj)
        {
            if (obj is bool) return (bool)obj ? 1 : 0;
            if (obj is ulong) return unchecked((long)(ulong)obj);
            if (obj is float || obj is double) return unchecked((long)Convert.ToDouble(obj, CultureInfo.InvariantCulture));
            return Convert.ToInt64(obj, CultureInfo.InvariantCulture);
        }
    }
}
