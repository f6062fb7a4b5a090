/*
 * Builds factory delegates at run time. ExtractMethod resolves a delegate type and a constructor
 * from metadata tokens in this assembly's first module. It then fills every static non-public
 * field of that delegate type with a delegate that passes its arguments to the constructor and
 * returns the new object. The static constructor captures the module handle that all token
 * resolution uses, and the runtime runs it before ExtractMethod. A token that fails to resolve
 * reaches the caller, while a field whose delegate cannot be built is skipped.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GarsaVik.DBScriptExecutor
{
    sealed class ActivatorFactoryFunctionType
    {
        public ActivatorFactoryFunctionType()
        {
        }

        /// <summary>
        /// The first argument is a type token and the second a method token. The third is either
        /// 0xffffff or a type token that gives the declaring type for a constructor of a generic
        /// type.
        /// </summary>
        public static void ExtractMethod(int versionList, int previousOutput, int logDisposed)
        {
            Type? sqlByteTypeInstance = null;
            ConstructorInfo? sizeOfDateValue = null;
            try
            {
                sqlByteTypeInstance = Type.GetTypeFromHandle(handlerDisposed.ResolveTypeHandle(versionList));
                // With 0xffffff the constructor resolves on its own; any other value supplies the
                // generic declaring type. A method token that does not name a constructor makes
                // this cast throw InvalidCastException.
                sizeOfDateValue = ClientStackFunctionType.FreeComponent(logDisposed == 0xffffff
                    ? MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput))
                    : MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput),
                        handlerDisposed.ResolveTypeHandle(logDisposed)));
            }
            catch (Exception)
            {
                throw;
            }

            var offsetTest = sqlByteTypeInstance.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField);
            for (var i = 0; i < offsetTest.Length; i++)
            {
                var securityQuery = offsetTest[i];
                try
                {
                    var paramQueue = sizeOfDateValue.GetParameters();
                    var memoryWriter = paramQueue.Length;
                    var weekendValue = new Type[memoryWriter];
                    for (var x = 0; x < memoryWriter; x++)
                    {
                        weekendValue[x] = paramQueue[x].ParameterType;
                    }

                    // Example: a constructor taking (string, int) yields a dynamic method with
                    // parameters (string, int) returning the declaring type. Owning it to the
                    // delegate type with skipVisibility true lets it reach non-public
                    // constructors.
                    var safeContextMethod =
                        new DynamicMethod(string.Empty, sizeOfDateValue.DeclaringType, weekendValue, sqlByteTypeInstance, true);
                    var colorBackgroundInstance = safeContextMethod.GetILGenerator();
                    if (memoryWriter > 0)
                    {
                        colorBackgroundInstance.Emit(OpCodes.Ldarg_0);
                    }

                    if (memoryWriter > 1)
                    {
                        colorBackgroundInstance.Emit(OpCodes.Ldarg_1);
                    }

                    if (memoryWriter > 2)
                    {
                        colorBackgroundInstance.Emit(OpCodes.Ldarg_2);
                    }

                    if (memoryWriter > 3)
                    {
                        colorBackgroundInstance.Emit(OpCodes.Ldarg_3);
                    }

                    if (memoryWriter > 4)
                    {
                        for (var x = 4; x < memoryWriter; x++)
                        {
                            colorBackgroundInstance.Emit(OpCodes.Ldarg_S, x);
                        }
                    }

                    colorBackgroundInstance.Emit(OpCodes.Newobj, sizeOfDateValue);
                    colorBackgroundInstance.Emit(OpCodes.Ret);
                    // CreateDelegate throws when the field's delegate type does not match this
                    // signature, and the catch below then skips that field.
                    var currentIdentify = safeContextMethod.CreateDelegate(sqlByteTypeInstance);
                    securityQuery.SetValue(null, currentIdentify);
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        static readonly int versionList,
            previousOutput,
            logDisposed,
            @lock,
            childLog,
            rootCaption,
            messageToken,
            reasonLength,
            previousAddress,
            messagePosition,
            optionsInstance,
            urlToken,
            propStoreEnabled,
            fontID,
            outputSet,
            syncObjectInstance,
            colorCollection,
            nodeHeader,
            idCount,
            queryHandle;



        static ActivatorFactoryFunctionType()
        {
            var isOk = typeof(MulticastDelegate);
            if (isOk is not null)
            {
                handlerDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        static readonly System.ModuleHandle handlerDisposed;
    }
}
