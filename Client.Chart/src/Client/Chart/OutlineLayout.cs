using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Client.Chart
{
    /// <summary>
    /// Fills static delegate fields with wrappers that run a constructor on an existing value,
    /// passed by reference.
    /// </summary>
    internal sealed class OutlineLayout
    {
        private static readonly ModuleHandle SyncThread;

        static OutlineLayout()
        {
            if (typeof(MulticastDelegate) != null)
            {
                SyncThread = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        

        /// <summary>
        /// The token rules are the same as in FunctionResolver.ExtractMethod. A resolution failure
        /// is rethrown before any field changes.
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
                    var ps = constructorInfo.GetParameters();
                    // Slot 0 is a by-reference instance, so the constructor initializes that
                    // storage in place. For example, a one-parameter constructor gives pc = 2 and
                    // ts = [T&, p1].
                    var pc = ps.Length + 1;
                    var ts = new Type[pc];
                    ts[0] = constructorInfo.DeclaringType.MakeByRefType();
                    for (int i = 1; i < pc; ++i)
                    {
                        ts[i] = ps[i - 1].ParameterType;
                    }
                    // A null return type makes the wrapper return void, because the constructor
                    // produces no new object.
                    var dm = new DynamicMethod(
                        String.Empty, null, ts, variable, true);
                    var ilgenerator = dm.GetILGenerator();
                    // pc is at least 1 here, so the instance reference is always loaded.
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
                    // call, not newobj, runs the constructor on the passed reference without
                    // allocating.
                    ilgenerator.Emit(OpCodes.Call, constructorInfo);
                    ilgenerator.Emit(OpCodes.Ret);
                    var value = dm.CreateDelegate(variable);
                    // A field whose delegate type does not match is skipped silently.
                    field.SetValue(null, value);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
