/*
 * Resolves a type and a method from metadata tokens in the executing assembly's first module. It
 * then gives each non-public static field of that type a delegate that calls the method. Static
 * methods are bound directly. Instance methods get a DynamicMethod whose first argument is the
 * instance, taken by reference for value types and as object otherwise, and which passes every
 * argument on to the target.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Reflection.Emit;

#endregion

namespace Client.DataLayer
{
    /// <summary>
    /// Заполняет статические поля-делегаты типа вызовами целевого метода
    /// </summary>
    internal sealed class ReferenceTypeTreeNodeEditor
    {
        /// <summary>
        /// Every token given to DisconnectPciture is resolved against this handle, so tokens must
        /// belong to the first module of the executing assembly.
        /// </summary>
        private static readonly ModuleHandle moduleHandle;

        static ReferenceTypeTreeNodeEditor()
        {
            moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
        }

        /// <summary>
        /// Привязывает все статические поля-делегаты типа к целевому методу
        /// </summary>
        /// <param name="typeToken">Token of the type holding the delegate fields.</param>
        /// <param name="methodToken">Token of the target method.</param>
        /// <param name="declaringTypeToken">Token of the declaring type, or 0x00FFFFFF if none.</param>
        public static void DisconnectPciture(int typeToken, int methodToken, int declaringTypeToken)
        {
            Type proxyType;
        	MethodInfo targetMethod;
            try
            {
                proxyType = Type.GetTypeFromHandle(moduleHandle.ResolveTypeHandle(typeToken));
            	// Without the sentinel, the declaring type's handle is passed as well, which
            	// GetMethodFromHandle needs to resolve methods of generic types.
            	if (declaringTypeToken == 0x00FFFFFF)
            		targetMethod = (MethodInfo) MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken));
				else
					targetMethod = (MethodInfo) MethodBase.GetMethodFromHandle(moduleHandle.ResolveMethodHandle(methodToken), moduleHandle.ResolveTypeHandle(declaringTypeToken));

            }
            catch (Exception)
            {
                throw;
            }

            // Each field found here is treated as a delegate field; a field whose type cannot bind
            // to the method throws inside the loop's try and keeps its old value.
            var fields = proxyType.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);

            foreach (var field in fields)
            {
                try
                {
                    Delegate proxy;

                    if (targetMethod.IsStatic)
                    {
                        proxy = Delegate.CreateDelegate(field.FieldType, targetMethod);
                    }
                    else
                    {
                        var parameters = targetMethod.GetParameters();
                        // For an instance method with two parameters, argumentCount is 3,
                        // argumentTypes becomes [object, p0, p1], and the IL loads ldarg.0,
                        // ldarg.1 and ldarg.2.
                        int argumentCount = parameters.Length + 1;
                        Type[] argumentTypes = new Type[argumentCount];
                        if (targetMethod.DeclaringType.IsValueType)
                            argumentTypes[0] = targetMethod.DeclaringType.MakeByRefType();
                        else
                            argumentTypes[0] = typeof(object);

                        for (int index = 1; index < argumentCount; index++)
                            argumentTypes[index] = parameters[index - 1].ParameterType;

                        // The DynamicMethod is owned by proxyType and skips visibility checks, so
                        // it can call a non-public target.
                        DynamicMethod dynamicMethod = new DynamicMethod(String.Empty,
                            targetMethod.ReturnType, argumentTypes, proxyType, true);

                        var il = dynamicMethod.GetILGenerator();

                        il.Emit(OpCodes.Ldarg_0);
                        if (argumentCount > 1)
                            il.Emit(OpCodes.Ldarg_1);
                        if (argumentCount > 2)
                            il.Emit(OpCodes.Ldarg_2);
                        if (argumentCount > 3)
                            il.Emit(OpCodes.Ldarg_3);
                        // Short ldarg forms exist only for arguments 0 to 3, so later arguments
                        // use Ldarg_S with a byte index.
                        if (argumentCount > 4)
                            for (int index = 4; index < argumentCount; index++)
                                il.Emit(OpCodes.Ldarg_S, (byte)index);

                        // The call opcode depends on the field's access, not the method's:
                        // protected internal fields get callvirt and all others get call.
                        il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, targetMethod);
                        il.Emit(OpCodes.Ret);

                        proxy = dynamicMethod.CreateDelegate(field.FieldType);
                    }

                    // The fields are static, so no target object is given.
                    field.SetValue(null, proxy);
                }
                catch (Exception)
                { }
            }
        }
    }
}
