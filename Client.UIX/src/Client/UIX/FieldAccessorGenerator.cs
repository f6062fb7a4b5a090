using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Client.UIX
{
    /// <summary>
    /// Binds the static delegate fields of a type to a method resolved from metadata tokens.
    /// </summary>
    internal sealed class FieldAccessorGenerator
    {
        #region Fields

        private static readonly int versionList;
        private static readonly int previousOutput;
        private static readonly int logDisposed;
        private static readonly int @lock;
        private static readonly int childLog;
        private static readonly int rootCaption;
        private static readonly int messageToken;
        private static readonly int reasonLength;
        private static readonly int previousAddress;
        private static readonly int messagePosition;
        private static readonly int optionsInstance;
        private static readonly int urlToken;
        private static readonly int propStoreEnabled;
        private static readonly int fontID;
        private static readonly int outputSet;
        private static readonly int syncObjectInstance;
        private static readonly int colorCollection;
        private static readonly int nodeHeader;
        private static readonly int idCount;
        private static readonly int queryHandle;
        private static readonly ModuleHandle module;

        #endregion Fields
        static FieldAccessorGenerator()
        {
            if (typeof (MulticastDelegate) != null)
            {
                module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        #region Constructors and Destructors

        public FieldAccessorGenerator() {}

        #endregion Constructors and Destructors

        private int ExtractMethod
        {
            get { return 1; }
        }

        public static void DisconnectPciture(int typeToken, int methodToken, int declaringTypeToken)
        {
            Type type;
            MethodInfo minfo;
            try
            {
                type = Type.GetTypeFromHandle(module.ResolveTypeHandle(typeToken));
                minfo = (MethodInfo) (declaringTypeToken == 16777215
                    ? MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken))
                    : MethodBase.GetMethodFromHandle(module.ResolveMethodHandle(methodToken),
                        module.ResolveTypeHandle(declaringTypeToken)));
            }
            catch (Exception)
            {
                throw;
            }

            FieldInfo[] finfos = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo finfo in finfos)
            {
                try
                {
                    Delegate del;
                    if (minfo.IsStatic)
                    {
                        del = Delegate.CreateDelegate(finfo.FieldType, minfo);
                    }
                    else
                    {
                        ParameterInfo[] pinfos = minfo.GetParameters();
                        int paramCount = pinfos.Length + 1;
                        Type[] paramTypes = new Type[paramCount];

                        if (minfo.DeclaringType.IsValueType)
                        {
                            paramTypes[0] = minfo.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            paramTypes[0] = typeof (object);
                        }

                        for (int i = 1; i < paramCount; i++)
                        {
                            paramTypes[i] = pinfos[i - 1].ParameterType;
                        }

                        DynamicMethod dmethod = new DynamicMethod(
                            string.Empty,
                            minfo.ReturnType,
                            paramTypes,
                            type,
                            true);

                        ILGenerator gen = dmethod.GetILGenerator();

                        gen.Emit(OpCodes.Ldarg_0);
                        if (paramCount > 1)
                        {
                            gen.Emit(OpCodes.Ldarg_1);
                        }
                        if (paramCount > 2)
                        {
                            gen.Emit(OpCodes.Ldarg_2);
                        }
                        if (paramCount > 3)
                        {
                            gen.Emit(OpCodes.Ldarg_3);
                        }
                        if (paramCount > 4)
                        {
                            for (int i = 4; i < paramCount; i++)
                            {
                                gen.Emit(OpCodes.Ldarg_S, (byte) i);
                            }
                        }

                        gen.Emit(finfo.IsFamilyOrAssembly
                            ? OpCodes.Callvirt
                            : OpCodes.Call, minfo);
                        gen.Emit(OpCodes.Ret);

                        // create the delegate
                        del = dmethod.CreateDelegate(type);
                    }

                    // set the delegate to the field
                    finfo.SetValue(null, del);
                }
                catch (Exception) {}
            }
        }
    }
}
