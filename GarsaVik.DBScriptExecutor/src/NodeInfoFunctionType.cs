/*
 * Binds the static delegate fields of a type to a method, both found through metadata tokens in
 * the first module of this assembly. The static constructor captures that module's handle once.
 * DisconnectPciture uses the handle to resolve the type and the method, then tries to fill each
 * static non-public field of the type. A static method is bound directly. An instance method gets
 * a generated forwarding method that takes the instance as an extra first argument.
 */
using System;
using System.Reflection;
using System.Security.Permissions;
using System.Reflection.Emit;

namespace GarsaVik.DBScriptExecutor
{
    internal sealed class NodeInfoFunctionType
    {
        private static readonly int ClsID;
        private static readonly int PublicKeyToken;
        private static readonly int Version;
        private static readonly int Culture;
        private static readonly int FileName;
        private static readonly int FilePath;
        private static readonly int StoreFileName;
        private static readonly int StorePath;
        private static readonly int StoreSettings;
        private static readonly int ActivatorType;
        private static readonly int CachePath;
        private static readonly int CacheSettings;
        private static readonly int CacheLogPath;
        private static readonly int CacheLogSettings;
        private static readonly int GroupName;
        private static readonly int GroupPublicKeyToken;
        private static readonly int FileExtension;
        private static readonly int PlugInSettings;
        private static readonly int BuilderType;
        private static readonly int AbbrType;
        private static readonly ModuleHandle moduleHandle;

        static NodeInfoFunctionType()
        {

            // The handle is set only when the type handle from PathLoaderFunctionType resolves to
            // a type. Otherwise moduleHandle keeps its default value.
            if (System.Type.GetTypeFromHandle(PathLoaderFunctionType.FreeComponent()) != null)
                moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        public NodeInfoFunctionType()
        {
        }

        private int Marker
        {
            get
            {
                return ((int)(0x1));
            }
        }

        /// <summary>
        /// Binds the static delegate fields of a type to the given method
        /// </summary>
        /// <param name="typeToken">Metadata token of the type holding the fields</param>
        /// <param name="methodToken">Metadata token of the target method</param>
        /// <param name="declaringTypeToken">Metadata token of the method's declaring type, or 0xffffff</param>
        public static void DisconnectPciture(int typeToken, int methodToken, int declaringTypeToken)
        {
            System.Type t;
            System.Reflection.MethodInfo meth;

            try
            {
                t = System.Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
                // The sentinel 0xffffff selects the overload without a declaring type. Any other
                // value passes that type's handle, which is what lets a method on a generic type
                // be resolved.
                object tryMethod = (declaringTypeToken == ((int)0xffffff)) ?
                    System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken)) :
                    System.Reflection.MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken),
                        moduleHandle.ResolveTypeHandle(declaringTypeToken));
                meth = ((System.Reflection.MethodInfo)(tryMethod));
            }
            catch (Exception)
            {
                // Resolution errors are rethrown unchanged, so a bad token stops the binding
                // before any field is set.
                throw;
            }

            // Only static non-public fields are considered. Public fields and instance fields of
            // the type are left alone.
            System.Reflection.FieldInfo[] fields = t.GetFields(System.Reflection.BindingFlags.Static |
                                                       System.Reflection.BindingFlags.NonPublic |
                                                       System.Reflection.BindingFlags.GetField);
            
            foreach (System.Reflection.FieldInfo fieldInfo in fields)
            {
                // Each field is bound in its own try block. A field whose delegate type does not
                // fit the method is skipped silently, and the loop moves on to the next one.
                try
                {
                    Delegate dynamicMethod;

                    // create a delegate for static methods.
                    if (meth.IsStatic)
                    {
                        dynamicMethod = System.Delegate.CreateDelegate(fieldInfo.FieldType, meth);
                    }
                    else
                    {
                        // create a dynamic method that forwards to the instance method
                        System.Reflection.ParameterInfo[] mp = meth.GetParameters();
                        int length = mp.Length + 1;
                        Type[] parms = new Type[length];

                        // For value types the instance slot is a byref, because an instance call
                        // on a struct needs a managed pointer to it. For reference types the slot
                        // uses the type TreeNodeAttributeFunctionType supplies.
                        if (meth.DeclaringType.IsValueType)
                            parms[0] = meth.DeclaringType.MakeByRefType();
                        else
                            parms[0] = System.Type.GetTypeFromHandle(TreeNodeAttributeFunctionType.FreeComponent());

                        for (int i = 1; i < length; i++)
                            parms[i] = mp[i - 1].ParameterType;

                        // The method is owned by t and created with skipVisibility true, so its
                        // body can call members that are not otherwise accessible.
                        System.Reflection.Emit.DynamicMethod dm = new DynamicMethod("", meth.ReturnType, parms, t, true);
                        ILGenerator il = dm.GetILGenerator();

                        // Arguments are pushed in order: the instance first, then each parameter.
                        // Example: an instance method with two parameters gives length 3, so
                        // Ldarg_0, Ldarg_1 and Ldarg_2 are emitted before the call.
                        il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);

                        if (length > 1)
                            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);

                        if (length > 2)
                            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_2);

                        if (length > 3)
                            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_3);

                        if (length > 4)
                        {
                            for (int i = 4; i < length; i++)
                            {
                                il.Emit(System.Reflection.Emit.OpCodes.Ldarg_S, i);
                            }
                        }

                        // The field's accessibility, not the method's, picks the dispatch. A
                        // protected internal field gives Callvirt, and any other field a direct
                        // Call.
                        il.Emit(fieldInfo.IsFamilyOrAssembly ? System.Reflection.Emit.OpCodes.Callvirt : System.Reflection.Emit.OpCodes.Call, meth);
                        il.Emit(System.Reflection.Emit.OpCodes.Ret);

                        // The delegate is created with t as its type, the same type whose fields
                        // are being filled.
                        dynamicMethod = dm.CreateDelegate(t);
                    }

                    fieldInfo.SetValue(null, dynamicMethod);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
