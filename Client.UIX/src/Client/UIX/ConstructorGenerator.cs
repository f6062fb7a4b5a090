using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Client.UIX
{
    /// <summary>
    /// Creates a constructor method for the given type.
    /// </summary>
    internal sealed class ConstructorGenerator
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
        static ConstructorGenerator()
        {
            if (typeof (MulticastDelegate) != null)
            {
                module = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        #region Constructors and Destructors

        public ConstructorGenerator() {}

        #endregion Constructors and Destructors

        #region Public methods

        public static void ExtractMethod(int typeToken, int methodToken, int declaringTypeToken)
        {
            Type type;
            ConstructorInfo minfo;
            try
            {
                type = Type.GetTypeFromHandle(module.ResolveTypeHandle(typeToken));
                minfo = (ConstructorInfo) (declaringTypeToken == 16777215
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
                    ParameterInfo[] pinfos = minfo.GetParameters();
                    int paramCount = pinfos.Length;
                    Type[] paramTypes = new Type[paramCount];
                    for (int i = 0; i < paramCount; i++)
                    {
                        paramTypes[i] = pinfos[i].ParameterType;
                    }

                    DynamicMethod dmethod = new DynamicMethod(
                        string.Empty,
                        minfo.DeclaringType,
                        paramTypes,
                        type,
                        true);

                    ILGenerator gen = dmethod.GetILGenerator();
                    if (paramCount > 0)
                    {
                        gen.Emit(OpCodes.Ldarg_0);
                    }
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

                    gen.Emit(OpCodes.Newobj, minfo);
                    gen.Emit(OpCodes.Ret);

                    Delegate del = dmethod.CreateDelegate(type);
                    finfo.SetValue(null, del);
                }
                catch (Exception) {}
            }
        }

        #endregion
    }
}
