using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Common.Tools
{
    internal sealed class OutlineOptionsClientScope
    {
        private static readonly ModuleHandle moduleHandle;

        static OutlineOptionsClientScope()
        {
            if (Type.GetTypeFromHandle(ProjectScopeClientScope.FreeComponent()) != null)
            {
                moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public static void ExtractMethod(Int32 token, Int32 metadataToken, Int32 genericTypeToken)
        {
            try
            {
                ModuleHandle resolver = moduleHandle;
                Type type = Type.GetTypeFromHandle(resolver.ResolveTypeHandle(token));
                object obj = genericTypeToken == 0xffffff
                                 ? MethodBase.GetMethodFromHandle(resolver.ResolveMethodHandle(metadataToken))
                                 : MethodBase.GetMethodFromHandle(resolver.ResolveMethodHandle(metadataToken),
                                                          resolver.ResolveTypeHandle(genericTypeToken));
                // The resolved method must be a constructor here, otherwise the cast throws.
                ConstructorInfo constructor = (ConstructorInfo) obj;

                foreach (FieldInfo field in
                    type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField))
                {
                    try
                    {
                        ParameterInfo[] parameters = constructor.GetParameters();
                        // There is no target argument here, so the dynamic method's parameters
                        // match the constructor's one for one.
                        Int32 capacity = parameters.Length;

                        Type[] types = new Type[capacity];
                        for (Int32 i = 0; i < capacity; i++)
                        {
                            types[i] = parameters[i].ParameterType;
                        }

                        DynamicMethod dynamicMethod =
                            new DynamicMethod(string.Empty, constructor.DeclaringType, types, type, true);
                        ILGenerator generator = dynamicMethod.GetILGenerator();

                        // The first four arguments have short load opcodes. From the fifth onward,
                        // Ldarg_S with a byte index is used.
                        if (capacity > 0)
                        {
                            generator.Emit(OpCodes.Ldarg_0);
                        }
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

                        // Newobj calls the constructor with the loaded arguments and returns the
                        // new instance.
                        generator.Emit(OpCodes.Newobj, constructor);
                        generator.Emit(OpCodes.Ret);

                        Delegate dynamicCtor = dynamicMethod.CreateDelegate(type);

                        // Every static non-public field of the type is given a delegate. A field
                        // whose type doesn't match is skipped by the empty catch.
                        field.SetValue(null, dynamicCtor);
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
