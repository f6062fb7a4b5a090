using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Client.Chart
{
    /// <summary>
    /// Fills a type's static delegate fields with calls to one method, each looked up by metadata
    /// token.
    /// </summary>
    internal sealed class IconOptions
    {
        /// <summary>
        /// Every token is resolved against the first module of the executing assembly.
        /// </summary>
        private static readonly ModuleHandle SyncThread;

        static IconOptions()
        {
            if (typeof(MulticastDelegate) != null)
            {
                SyncThread = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        /// <summary>
        /// accountHandle is the type token whose fields are filled, and stackToken is the method
        /// token. A descriptor of 0xFFFFFF means no type context; any other value is a type token
        /// used as the declaring-type context, as needed for methods on generic types.
        /// </summary>
        public static void DisconnectPciture(int accountHandle, int stackToken, int descriptor)
        {
            Type variable = null;
            System.Reflection.MethodInfo methodInfo = null;

            try
            {
                
                // A failure to resolve a token propagates to the caller, and no field has been
                // touched at that point.
                variable = Type.GetTypeFromHandle(SyncThread.ResolveTypeHandle(accountHandle));
                methodInfo =
                    (System.Reflection.MethodInfo)(descriptor == 0xFFFFFF
                         ? MethodBase.GetMethodFromHandle(SyncThread.ResolveMethodHandle(stackToken))
                         : MethodBase.GetMethodFromHandle(SyncThread.ResolveMethodHandle(stackToken),
                                                          SyncThread.ResolveTypeHandle(descriptor)));
            }
            catch (Exception e)
            {
                throw;
            }

            // Static non-public fields only. Instance and public fields are never filled.
            FieldInfo[] fields = variable.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
            foreach (var field in fields)
            {
                // A failure on one field is swallowed, so the remaining fields still get their
                // delegates.
                try
                {
                    Delegate value;
                    if (methodInfo.IsStatic)
                    {
                        // A static method binds directly to the field's own delegate type.
                        value = Delegate.CreateDelegate(field.FieldType, methodInfo);
                    }
                    else
                    {
                        // An instance method needs a static wrapper whose first argument is the
                        // receiver. For example, a method taking (int, string) gives pc = 3 and ts
                        // = [receiver, int, string].
                        var ps = methodInfo.GetParameters();
                        var pc = ps.Length + 1;
                        var ts = new Type[pc];
                        if (methodInfo.DeclaringType.IsValueType)
                        {
                            // A struct receiver is passed by reference, so the call acts on the
                            // caller's value and not on a copy.
                            ts[0] = methodInfo.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            // A class receiver is typed as object.
                            ts[0] = typeof(object);
                        }
                        for (int i = 1; i < pc; ++i)
                        {
                            ts[i] = ps[i - 1].ParameterType;
                        }
                        // Owned by the target type, with visibility checks skipped, so non-public
                        // methods can be called.
                        var dm = new DynamicMethod(String.Empty, methodInfo.ReturnType, ts, variable, true);
                        var ilgenerator = dm.GetILGenerator();
                        ilgenerator.Emit(OpCodes.Ldarg_0);
                        // The short ldarg forms cover arguments 0 to 3. Ldarg_S takes the rest, up
                        // to index 255.
                        if (pc > 1) ilgenerator.Emit(OpCodes.Ldarg_1);
                        if (pc > 2) ilgenerator.Emit(OpCodes.Ldarg_2);
                        if (pc > 3) ilgenerator.Emit(OpCodes.Ldarg_3);
                        if (pc > 4)
                        {
                            for (int i = 4; i < pc; ++i)
                            {
                                ilgenerator.Emit(OpCodes.Ldarg_S, (byte)i);
                            }
                        }
                        // Callvirt is chosen from the accessibility of the field, not of the
                        // method.
                        ilgenerator.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, methodInfo);
                        ilgenerator.Emit(OpCodes.Ret);
                        // The delegate type is the resolved target type itself, unlike the static
                        // branch, which uses the field type.
                        value = dm.CreateDelegate(variable);
                    }
                    field.SetValue(null, value);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    /// <summary>
    /// Fills static delegate fields with factories that construct an object by its constructor
    /// token.
    /// </summary>
    internal sealed class FunctionResolver
    {
        private static readonly ModuleHandle SyncThread;

        static FunctionResolver()
        {
            if (typeof(MulticastDelegate) != null)
            {
                SyncThread = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        /// <summary>
        /// The tokens and the 0xFFFFFF rule are the same as in DisconnectPciture. A resolution
        /// failure propagates.
        /// </summary>
        public static void ExtractMethod(int accountHandle, int stackToken, int descriptor)
        {
            Type variable = null;
            ConstructorInfo constructorInfo = null;

            try
            {
                variable = Type.GetTypeFromHandle(SyncThread.ResolveTypeHandle(accountHandle));
                constructorInfo =
                    (ConstructorInfo)(descriptor == 0xFFFFFF
                         ? MethodBase.GetMethodFromHandle(SyncThread.ResolveMethodHandle(stackToken))
                         : MethodBase.GetMethodFromHandle(SyncThread.ResolveMethodHandle(stackToken),
                                                          SyncThread.ResolveTypeHandle(descriptor)));
            }
            catch (Exception e)
            {
                throw;
            }

            FieldInfo[] fields = variable.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
            foreach (var field in fields)
            {
                try
                {
                    // There is no receiver here. The wrapper's arguments are exactly the
                    // constructor's parameters, and it returns the declaring type.
                    var ps = constructorInfo.GetParameters();
                    var pc = ps.Length;
                    var ts = new Type[pc];
                    for (int i = 0; i < pc; ++i)
                    {
                        ts[i] = ps[i].ParameterType;
                    }
                    var dm = new DynamicMethod(
                        String.Empty, constructorInfo.DeclaringType, ts, variable, true);
                    var ilgenerator = dm.GetILGenerator();
                    // When the constructor takes no parameters, nothing is loaded before newobj.
                    if (pc > 0) ilgenerator.Emit(OpCodes.Ldarg_0);
                    if (pc > 1) ilgenerator.Emit(OpCodes.Ldarg_1);
                    if (pc > 2) ilgenerator.Emit(OpCodes.Ldarg_2);
                    if (pc > 3) ilgenerator.Emit(OpCodes.Ldarg_3);
                    if (pc > 4)
                    {
                        for (int i = 4; i < pc; ++i)
                        {
                            ilgenerator.Emit(OpCodes.Ldarg_S, (byte)i);
                        }
                    }
                    // newobj allocates the instance and runs the constructor, so each call returns
                    // a new object.
                    ilgenerator.Emit(OpCodes.Newobj, constructorInfo);
                    ilgenerator.Emit(OpCodes.Ret);
                    var value = dm.CreateDelegate(variable);
                    field.SetValue(null, value);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
