using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Client.Components
{
    internal sealed class DockingPaneType
    {
        private static readonly ModuleHandle _moduleHandle;

        static DockingPaneType()
        {
            // The module handle is taken only when this check passes; otherwise it keeps its
            // default value, which every token lookup in ExtractMethod depends on.
            if (Type.GetTypeFromHandle(NetworkStack.FreeComponent()) != null)
            {
                _moduleHandle = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public static void ExtractMethod(
            int typeMetadataToken, int methodMetadataToken, int constructedTypeToken)
        {
            Type type;
            MethodBase method;
            ConstructorInfo ctor;

            try
            {
                type = Type.GetTypeFromHandle(_moduleHandle.ResolveTypeHandle(typeMetadataToken));

                // The value 0x00FFFFFF means the method is resolved without a declaring-type
                // context. Any other value is resolved as a type handle and used as that context.
                method = (constructedTypeToken == 0x00FFFFFF
                    ? MethodBase.GetMethodFromHandle(_moduleHandle.ResolveMethodHandle(methodMetadataToken))
                    : MethodBase.GetMethodFromHandle(_moduleHandle.ResolveMethodHandle(methodMetadataToken), _moduleHandle.ResolveTypeHandle(constructedTypeToken)));

                ctor = ControlFactory.FreeComponent(method);
            }
            catch (Exception)
            {
                throw;
            }

            // Each static non-public field of the resolved type receives its own delegate bound to
            // the same constructor.
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);

            for (int i = 0; i < DomainEventArgs.FreeComponent(fields); i++)
            {
                FieldInfo field = fields[i];

                try
                {
                    // The signature is a by-ref slot for the declaring type, followed by the
                    // constructor's parameters. For example, a constructor with 2 parameters gives
                    // num = 3 and types [ref T, p0, p1].
                    ParameterInfo[] parameters = ctor.GetParameters();

                    int num = PackageToken.FreeComponent(parameters) + 1;
                    Type[] parameterTypes = StubManager.FreeComponent(num);
                    parameterTypes[0] = ctor.DeclaringType.MakeByRefType();

                    for (int j = 1; j < num; j++)
                    {
                        parameterTypes[j] = parameters[j - 1].ParameterType;
                    }

                    // The owner type plus skipVisibility = true let the emitted body call a
                    // constructor that is not public.
                    DynamicMethod dynam
                        = new DynamicMethod(string.Empty, null, parameterTypes, type, true);

                    ILGenerator il = dynam.GetILGenerator();

                    if (num > 0)
                    {
                        il.Emit(OpCodes.Ldarg_0);
                    }

                    if (num > 1)
                    {
                        il.Emit(OpCodes.Ldarg_1);
                    }

                    if (num > 2)
                    {
                        il.Emit(OpCodes.Ldarg_2);
                    }

                    if (num > 3)
                    {
                        il.Emit(OpCodes.Ldarg_3);
                    }

                    // Arguments from index 4 upward have no short opcode, so they go through
                    // Ldarg_S one by one.
                    if (num > 4)
                    {
                        for (int j = 4; j < num; j++)
                        {
                            il.Emit(OpCodes.Ldarg_S, j);
                        }
                    }

                    il.Emit(OpCodes.Call, ctor);
                    il.Emit(OpCodes.Ret);

                    // The delegate type is the resolved type itself, so its signature must match
                    // parameterTypes.
                    Delegate init = dynam.CreateDelegate(type);

                    // If any step for this field throws, the exception is dropped below and the
                    // field is left unchanged.
                    field.SetValue(null, init);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
