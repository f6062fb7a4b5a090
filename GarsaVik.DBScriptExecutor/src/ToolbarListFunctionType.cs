/*
 * Builds in-place initializer delegates at run time. ExtractMethod resolves a delegate type and a
 * constructor from metadata tokens in this assembly's first module. It then fills every static
 * non-public field of that delegate type with a delegate that runs the constructor on a value
 * passed by reference and returns nothing. The static constructor captures the module handle used
 * for all token resolution before ExtractMethod can run. Resolution failures reach the caller, and
 * a field whose delegate cannot be built is skipped.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace GarsaVik.DBScriptExecutor
{
    sealed class ToolbarListFunctionType
    {
        public ToolbarListFunctionType()
        {
        }

        public static void ExtractMethod(int versionList, int previousOutput, int logDisposed)
        {
            Type? sqlByteTypeInstance = null;
            ConstructorInfo? sizeOfDateValue = null;
            try
            {
                sqlByteTypeInstance = Type.GetTypeFromHandle(handlerDisposed.ResolveTypeHandle(versionList));
                // The third token is 0xffffff for a non-generic declaring type; any other value
                // supplies the generic type the constructor belongs to. A method token that is not
                // a constructor makes this cast throw InvalidCastException.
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
                    // One extra leading slot holds a by-ref to the declaring type, so the count is
                    // at least one and ldarg.0 is always emitted.
                    var memoryWriter = paramQueue.Length + 1;
                    var weekendValue = new Type[memoryWriter];
                    weekendValue[0] = sizeOfDateValue.DeclaringType.MakeByRefType();
                    for (var x = 1; x < memoryWriter; x++)
                    {
                        weekendValue[x] = paramQueue[x - 1].ParameterType;
                    }

                    // Example: a constructor taking one int gives parameters (ref T, int), a void
                    // return, and the IL ldarg.0, ldarg.1, call ctor, ret. That initialises the
                    // referenced T in place instead of allocating a new one.
                    var safeContextMethod =
                        new DynamicMethod(string.Empty, null, weekendValue, sqlByteTypeInstance, true);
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

                    colorBackgroundInstance.Emit(OpCodes.Call, sizeOfDateValue);
                    colorBackgroundInstance.Emit(OpCodes.Ret);
                    // A field whose delegate type does not match (ref T, constructor parameters)
                    // returning void makes CreateDelegate throw, and that field is skipped.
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



        static ToolbarListFunctionType()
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
