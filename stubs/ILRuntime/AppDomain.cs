// Stand-in for the ILRuntime interpreter's API: the interpreter itself is not rebuilt. The domain only
// keeps the redirections, field accessors and field bindings it is given, and can call through them
// the way the interpreter would: arguments laid on a stack of slots, results read back from it.
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);
    public delegate object CLRFieldGetterDelegate(ref object target);
    public delegate void CLRFieldSetterDelegate(ref object target, object value);
    /// <summary>Used both to copy a field onto the stack and to assign it from the stack.</summary>
    public unsafe delegate StackObject* CLRFieldBindingDelegate(ref object target, ILIntepreter intp, StackObject* esp, IList<object> mStack);

    /// <summary>
    /// Moves a struct between the stack and a CLR value. This default goes through the boxed object
    /// path; a subclass may read and write the slots directly.
    /// </summary>
    public unsafe class ValueTypeBinder<T> where T : struct
    {
        /// <summary>Reads the value at ptr_of_this_method, freeing the slot when shouldFree is true.</summary>
        public virtual void ParseValue(ref T value, ILIntepreter intp, StackObject* ptr_of_this_method, IList<object> mStack, bool shouldFree = true)
        {
            value = (T)typeof(T).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, intp.AppDomain, mStack));
            if (shouldFree)
                intp.Free(ptr_of_this_method);
        }

        /// <summary>Writes the value at ptr_of_this_method; the caller advances the pointer.</summary>
        public virtual void PushValue(ref T value, ILIntepreter intp, StackObject* ptr_of_this_method, IList<object> mStack)
        {
            ILIntepreter.PushObject(ptr_of_this_method, mStack, value);
        }
    }

    public unsafe class AppDomain
    {
        readonly Dictionary<MethodBase, CLRRedirectionDelegate> redirectMap = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        readonly Dictionary<FieldInfo, CLRFieldGetterDelegate> fieldGetterMap = new Dictionary<FieldInfo, CLRFieldGetterDelegate>();
        readonly Dictionary<FieldInfo, CLRFieldSetterDelegate> fieldSetterMap = new Dictionary<FieldInfo, CLRFieldSetterDelegate>();
        readonly Dictionary<FieldInfo, KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>> fieldBindingMap = new Dictionary<FieldInfo, KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>>();

        public IReadOnlyDictionary<MethodBase, CLRRedirectionDelegate> RedirectMap { get { return redirectMap; } }
        public IReadOnlyDictionary<FieldInfo, CLRFieldGetterDelegate> FieldGetterMap { get { return fieldGetterMap; } }
        public IReadOnlyDictionary<FieldInfo, CLRFieldSetterDelegate> FieldSetterMap { get { return fieldSetterMap; } }
        /// <summary>Key is the copy-to-stack binding, Value the assign-from-stack binding.</summary>
        public IReadOnlyDictionary<FieldInfo, KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>> FieldBindingMap { get { return fieldBindingMap; } }

        // As in the interpreter, a null member is ignored and the first registration for a member wins.
        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            if (mi != null && !redirectMap.ContainsKey(mi))
                redirectMap[mi] = func;
        }

        public void RegisterCLRFieldGetter(FieldInfo f, CLRFieldGetterDelegate getter)
        {
            if (f != null && !fieldGetterMap.ContainsKey(f))
                fieldGetterMap[f] = getter;
        }

        public void RegisterCLRFieldSetter(FieldInfo f, CLRFieldSetterDelegate setter)
        {
            if (f != null && !fieldSetterMap.ContainsKey(f))
                fieldSetterMap[f] = setter;
        }

        public void RegisterCLRFieldBinding(FieldInfo f, CLRFieldBindingDelegate copyToStack, CLRFieldBindingDelegate assignFromStack)
        {
            if (f != null && !fieldBindingMap.ContainsKey(f))
                fieldBindingMap[f] = new KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>(copyToStack, assignFromStack);
        }

        /// <summary>
        /// Calls method through its registered redirection. The arguments are laid on a fresh stack in
        /// call order (for an instance method the target comes first), and the redirection gets esp
        /// just past the last one. The value it leaves below the pointer it returns is the result,
        /// converted to the return type; a void method returns the base slot and gives null.
        /// Throws KeyNotFoundException when no redirection is registered.
        /// </summary>
        public object Invoke(MethodBase method, params object[] args)
        {
            CLRRedirectionDelegate redirect;
            if (method == null)
                throw new ArgumentNullException("method");
            if (!redirectMap.TryGetValue(method, out redirect))
                throw new KeyNotFoundException("No redirection registered for " + method.DeclaringType + "." + method.Name);
            if (args == null)
                args = new object[] { null };
            bool isNewObj = method is ConstructorInfo;
            bool hasThis = !method.IsStatic && !isNewObj;
            ParameterInfo[] ps = method.GetParameters();
            if (args.Length != ps.Length + (hasThis ? 1 : 0))
                throw new ArgumentException(method.Name + " takes " + (ps.Length + (hasThis ? 1 : 0)) + " stack arguments, got " + args.Length);

            ILIntepreter intp = new ILIntepreter(this);
            if (args.Length >= intp.StackSize)
                throw new ArgumentException("Too many arguments for the stand-in stack");
            StackObject* esp = intp.StackBase;
            for (int i = 0; i < args.Length; i++)
            {
                Type declared = hasThis ? (i == 0 ? method.DeclaringType : ps[i - 1].ParameterType) : ps[i].ParameterType;
                esp = PushValue(esp, intp.ManagedStack, args[i], declared);
            }
            StackObject* ret = redirect(intp, esp, intp.ManagedStack, new CLRMethod(method), isNewObj);
            if (ret <= intp.StackBase)
                return null;
            object result = StackObject.ToObject(ret - 1, this, intp.ManagedStack);
            MethodInfo mi = method as MethodInfo;
            return mi != null ? mi.ReturnType.CheckCLRTypes(result) : result;
        }

        /// <summary>Reads a field through its registered getter (KeyNotFoundException if none).</summary>
        public object GetFieldValue(FieldInfo field, object target)
        {
            object o = target;
            return Lookup(fieldGetterMap, field)(ref o);
        }

        /// <summary>Writes a field through its registered setter (KeyNotFoundException if none).</summary>
        public void SetFieldValue(FieldInfo field, object target, object value)
        {
            object o = target;
            Lookup(fieldSetterMap, field)(ref o, value);
        }

        /// <summary>
        /// Reads a field through its copy-to-stack binding: the binding writes the value at the base
        /// slot, which is read back and converted to the field type. Null if nothing was written.
        /// </summary>
        public object CopyFieldToStack(FieldInfo field, object target)
        {
            object o = target;
            ILIntepreter intp = new ILIntepreter(this);
            StackObject* ret = Lookup(fieldBindingMap, field).Key(ref o, intp, intp.StackBase, intp.ManagedStack);
            if (ret <= intp.StackBase)
                return null;
            return field.FieldType.CheckCLRTypes(StackObject.ToObject(ret - 1, this, intp.ManagedStack));
        }

        /// <summary>
        /// Writes a field through its assign-from-stack binding: value is pushed at the base slot as
        /// the interpreter would push a value of the field type, then the binding reads it.
        /// </summary>
        public void AssignFieldFromStack(FieldInfo field, object target, object value)
        {
            object o = target;
            ILIntepreter intp = new ILIntepreter(this);
            CLRFieldBindingDelegate assign = Lookup(fieldBindingMap, field).Value;
            PushValue(intp.StackBase, intp.ManagedStack, value, field.FieldType);
            assign(ref o, intp, intp.StackBase, intp.ManagedStack);
            intp.Free(intp.StackBase);
        }

        /// <summary>
        /// Writes one value at esp and returns esp + 1. Primitives are first converted to the declared
        /// type; ints, bools and narrower integers become Integer slots, long Long, float Float,
        /// double Double, and everything else goes through PushObject.
        /// </summary>
        public static StackObject* PushValue(StackObject* esp, IList<object> mStack, object value, Type declared)
        {
            if (value != null && declared != null && declared.IsPrimitive && value.GetType() != declared)
                value = declared.CheckCLRTypes(value);
            esp->ValueLow = 0;
            if (value is long || value is ulong)
            {
                esp->ObjectType = ObjectTypes.Long;
                *(long*)&esp->Value = value is long ? (long)value : unchecked((long)(ulong)value);
            }
            else if (value is float)
            {
                esp->ObjectType = ObjectTypes.Float;
                *(float*)&esp->Value = (float)value;
            }
            else if (value is double)
            {
                esp->ObjectType = ObjectTypes.Double;
                *(double*)&esp->Value = (double)value;
            }
            else if (value is bool)
            {
                esp->ObjectType = ObjectTypes.Integer;
                esp->Value = (bool)value ? 1 : 0;
            }
            else if (value is int || value is uint || value is short || value is ushort || value is byte || value is sbyte || value is char)
            {
                esp->ObjectType = ObjectTypes.Integer;
                esp->Value = unchecked((int)Convert.ToInt64(value));
            }
            else
            {
                return ILIntepreter.PushObject(esp, mStack, value);
            }
            return esp + 1;
        }

        static T Lookup<T>(Dictionary<FieldInfo, T> map, FieldInfo field)
        {
            T value;
            if (field == null)
                throw new ArgumentNullException("field");
            if (!map.TryGetValue(field, out value))
                throw new KeyNotFoundException("Nothing registered for field " + field.DeclaringType + "." + field.Name);
            return value;
        }
    }
}
