using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Common.Tools
{
    internal sealed class BitmapTableClientScope
    {
        private static readonly ModuleHandle moduleHandle;

        static BitmapTableClientScope()
        {
            // The module handle is set only when this type check finds a type; otherwise it keeps
            // its default value.
            if (Type.GetTypeFromHandle(ProjectScopeClientScope.FreeComponent()) != null)
            {
                moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public static void DisconnectPciture(Int32 token, Int32 metadataToken, Int32 genericTypeToken)
        {
            try
            {
                ModuleHandle resolver = moduleHandle;
                // The token names the type whose static non-public fields receive the delegates.
                // The same type also owns the dynamic methods.
                Type type = Type.GetTypeFromHandle(resolver.ResolveTypeHandle(token));
                // When genericTypeToken is 0xffffff, the method is resolved without a generic type
                // context.
                object obj = genericTypeToken == 0xffffff
                                 ? MethodBase.GetMethodFromHandle(resolver.ResolveMethodHandle(metadataToken))
                                 : MethodBase.GetMethodFromHandle(resolver.ResolveMethodHandle(metadataToken),
                                                          resolver.ResolveTypeHandle(genericTypeToken));
                MethodInfo method = (MethodInfo) obj;
                foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
                {
                    try
                    {
                        Delegate handler;
                        if (method.IsStatic)
                        {
                            // A static method can be bound straight to the field's delegate type.
                            handler = Delegate.CreateDelegate(field.FieldType, method);
                        }
                        else
                        {
                            ParameterInfo[] parameters = method.GetParameters();
                            int capacity = parameters.Length + 1;
                            Type[] types = new Type[capacity];
                            // For an instance method, the extra first parameter is the target.
                            // Value types need it by reference so the call acts on the caller's
                            // storage.
                            if (method.DeclaringType.IsValueType)
                            {
                                types[0] = method.DeclaringType.MakeByRefType();
                            }
                            else
                            {
                                types[0] = Type.GetTypeFromHandle(WindowContextClientScope.FreeComponent());
                            }
                            // Each remaining slot takes the method's own parameter types, shifted
                            // one place right by the target.
                            for (Int32 i = 1; i < capacity; i++)
                            {
                                types[i] = parameters[i - 1].ParameterType;
                            }
                            DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, types, type, true);
                            ILGenerator generator = dynamicMethod.GetILGenerator();
                            generator.Emit(OpCodes.Ldarg_0);
                            // The first four arguments have short load opcodes. From the fifth
                            // onward, Ldarg_S with a byte index is used.
                            if (capacity > 1)
                            {
                                generator.Emit(OpCodes.Ldarg_1);
                            }
                            if (capacity > 2)
                            {
                                generator.Emit(OpCodes.Ldarg_2);
                            }
                            if (capacity > 3)
                            {
                                generator.Emit(OpCodes.Ldarg_3);
                            }
                            if (capacity > 4)
                            {
                                for (Int32 i = 4; i < capacity; i++)
                                {
                                    generator.Emit(OpCodes.Ldarg_S, (byte) i);
                                }
                            }
                            // The call form depends on the field's access flag: Callvirt when it
                            // is family-or-assembly, plain Call otherwise.
                            generator.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
                            generator.Emit(OpCodes.Ret);

                            handler = dynamicMethod.CreateDelegate(type);
                        }
                        // The fields are static, so no instance is passed. A field whose delegate
                        // cannot be built is skipped and the loop goes on.
                        field.SetValue(null, handler);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
