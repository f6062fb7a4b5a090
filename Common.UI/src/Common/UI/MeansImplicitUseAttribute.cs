/*
 * Declares marker attribute classes, most with no state and a few that keep one constructor
 * argument. It also declares three internal classes that bind non-public static fields to
 * delegates. Each of the three caches the executing assembly's first module handle in its static
 * constructor. Its public static method uses that handle to resolve a type token and a method or
 * constructor token. It then stores, in every non-public static field of that type, a delegate
 * that reaches the resolved member. A resolution failure is rethrown, while a failure on a single
 * field is ignored and the loop moves on to the next field.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;

namespace Common.UI
{
    /// <summary>
    /// Marks an attribute class whose use means the marked code is used implicitly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MeansImplicitUseAttribute : Attribute
    {
        public MeansImplicitUseAttribute()
        {
        }
    }

    /// <summary>
    /// Applied to itself with typeof(Attribute), and it may be repeated on a class because
    /// AllowMultiple is true.
    /// </summary>
    [BaseTypeRequiredAttribute(typeof(Attribute))]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="versionList"></param>
        public BaseTypeRequiredAttribute(Type versionList)
        {
            // The single constructor argument is wrapped in a one-element array, so BaseTypes
            // always has exactly one entry after construction.
            BaseTypes = new Type[] { versionList };
        }
        /// <summary>
        /// 获取类型列表
        /// </summary>
        public Type[] BaseTypes { get; private set; }
    }

    /// <summary>
    /// Both constructors keep nothing, so the string passed to the second one is discarded.
    /// </summary>
    [MeansImplicitUseAttribute]
    public sealed class PublicAPIAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PublicAPIAttribute()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="versionList"></param>
        public PublicAPIAttribute(string versionList)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public InstantHandleAttribute()
        {
        }           
    }

    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PureAttribute()
        {
        }
    }

    internal sealed class AssistantSetClientScope
    {
        //Fields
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
        /// <summary>
        /// Every token passed to DisconnectPciture is resolved against this handle, so the tokens
        /// must belong to the executing assembly's first module.
        /// </summary>
        private static readonly ModuleHandle handlerDisposed; // 模块句柄
        static AssistantSetClientScope()
        {
            if (typeof(MulticastDelegate) != null)
            {
                // GetModules()[0] picks the first module of the executing assembly, which is the
                // one whose metadata the token arguments refer to.
                handlerDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public AssistantSetClientScope()
        {
        }
        private int ExtractMethod
        {
            get
            {
                return 1;
            }
        }
        // Methods
        public static void DisconnectPciture(int typeToken, int methodToken, int genericTypeToken)
        {
            Type targetType;
            MethodInfo method;
            object resolved;
            Delegate proxy;
            ParameterInfo[] parameters;
            int count;
            Type[] types;
            int index;
            DynamicMethod dynamicMethod;
            ILGenerator il;
            int argIndex;
            try
            {
                ModuleHandle typeModule = handlerDisposed;
                // ResolveTypeHandle throws on a token that does not name a type in this module,
                // and the catch below rethrows it to the caller.
                targetType = Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(typeToken)); // 解析目标类型

                // 无值时：
                if (genericTypeToken == 16777215)
                {
                    ModuleHandle methodModule = handlerDisposed;
                    // When genericTypeToken equals 16777215, the method token is resolved without
                    // a declaring-type context.
                    resolved = MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(methodToken)); 
                }
                // 有值时：
                else
                {
                    ModuleHandle genericModule = handlerDisposed;
                    // Otherwise the type handle resolved from genericTypeToken is passed as
                    // context, so the method is bound to that declaring type, as members of
                    // generic types need.
                    resolved = MethodBase.GetMethodFromHandle(genericModule.ResolveMethodHandle(methodToken), handlerDisposed.ResolveTypeHandle(genericTypeToken));
                }
                // A token that names a constructor fails this cast; the other two classes cast to
                // ConstructorInfo instead.
                method = (MethodInfo)resolved;
            }
            catch (Exception)
            {
                throw;
            }
            // 遍历目标类型的静态字段
            foreach (FieldInfo field in targetType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                // A separate delegate is built for each non-public static field of targetType, and
                // the method's parameters are read again for every field.
                try
                {
                    if (method.IsStatic)
                    {
                        // A static method is bound directly, with the field's type as the delegate
                        // type, because its arguments already line up and no IL is needed.
                        proxy = Delegate.CreateDelegate(field.FieldType, method);
                    }
                    else
                    {
                        parameters = method.GetParameters(); // 获取参数
                        // An instance method needs its receiver as an extra first argument. For
                        // example, an instance method Foo(int, string) on a class gives types
                        // [object, int, string] and count 3.
                        count = parameters.Length + 1; // 参数长度+ 1
                        types = new Type[count]; // 参数类型集
                        if (method.DeclaringType.IsValueType)
                        {
                            // For a struct the receiver is passed as T&, so the call works on the
                            // caller's value rather than on a boxed copy.
                            types[0] = method.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            types[0] = typeof(object);
                        }
                        for (index = 1; index < count; index++) // 参数类型集：从第2个元素开始循环到尾部
                        {
                            types[index] = parameters[index - 1].ParameterType;
                        }
                        // The dynamic method is unnamed, returns the method's return type, is
                        // owned by targetType, and skips visibility checks so it can call
                        // non-public members.
                        dynamicMethod = new DynamicMethod(string.Empty, method.ReturnType, types, targetType, true);
                        il = dynamicMethod.GetILGenerator(); // 动态调用方法的 Microsoft 中间语言 (MSIL) 生成器
                        // Ldarg_0 to Ldarg_3 load the first four arguments and Ldarg_S loads the
                        // rest. In the Foo example, count 3 emits Ldarg_0, Ldarg_1 and Ldarg_2.
                        il.Emit(OpCodes.Ldarg_0);
                        // 参数集长度大于1
                        if (count > 1)
                        {
                            il.Emit(OpCodes.Ldarg_1);
                        }
                        // 参数集长度大于2
                        if (count > 2)
                        {
                            il.Emit(OpCodes.Ldarg_2);
                        }
                        // 参数集长度大于3
                        if (count > 3)
                        {
                            il.Emit(OpCodes.Ldarg_3);
                        }
                        // 参数集长度大于4
                        if (count > 4)
                        {
                            // 在参数集中从第5个元素开始循环到尾部
                            for (argIndex = 4; argIndex < count; argIndex++)
                            {
                                il.Emit(OpCodes.Ldarg_S, argIndex); // 载入指定索引位置上的自变量
                            }
                        }
                        // A field whose access is protected internal (IsFamilyOrAssembly) makes
                        // the stub dispatch with callvirt; any other field gets a direct call.
                        il.Emit(field.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, method);
                        il.Emit(OpCodes.Ret);
                        // The delegate type is targetType itself, so the stub's signature must
                        // match that type's Invoke. On a mismatch this throws, the exception is
                        // swallowed below, and the field is left unchanged.
                        proxy = dynamicMethod.CreateDelegate(targetType); // 动态调用方法的代理
                    }
                    // The target is null because the field is static.
                    field.SetValue(null, proxy); // 字段 = 代理
                }
                catch (Exception) {}
            }
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PathReferenceAttribute()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="versionList"></param>
        [UsedImplicitlyAttribute]
        public PathReferenceAttribute([PathReferenceAttribute]string versionList)
        {
            // Only this constructor sets BasePath; the parameterless one leaves it null.
            BasePath = versionList;
        }
        /// <summary>
        /// 基础路径
        /// </summary>
        [UsedImplicitlyAttribute]
        public string BasePath { get; private set; }
    }

    internal sealed class GroupAttributeClientScope
    {
        //Fields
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
        private static readonly ModuleHandle handlerDisposed; // 模块句柄
        /// <summary>
        /// Caches the same first-module handle used by ExtractMethod for token resolution.
        /// </summary>
        static GroupAttributeClientScope()
        {
            if (typeof(MulticastDelegate) != null)
            {
                handlerDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public GroupAttributeClientScope()
        {
        }
        /// <summary>
        /// Resolves the tokens the same way as DisconnectPciture, but to a constructor, and gives
        /// each field a delegate that creates a new instance.
        /// </summary>
        public static void ExtractMethod(int typeToken, int methodToken, int genericTypeToken)
        {
            Type targetType;
            ConstructorInfo constructor;
            object resolved;
            Delegate proxy;
            ParameterInfo[] parameters;
            int count;
            Type[] types;
            int index;
            DynamicMethod dynamicMethod;
            ILGenerator il;
            int argIndex;
            try
            {
                ModuleHandle typeModule = handlerDisposed;
                targetType = Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(typeToken));

                // 无值时：
                if (genericTypeToken == 16777215)
                {
                    ModuleHandle methodModule = handlerDisposed;
                    resolved = MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(methodToken));
                }
                // 有值时：
                else
                {
                    ModuleHandle genericModule = handlerDisposed;
                    resolved = MethodBase.GetMethodFromHandle(genericModule.ResolveMethodHandle(methodToken), handlerDisposed.ResolveTypeHandle(genericTypeToken));
                }
                // A token that names an ordinary method fails this cast, and the exception is
                // rethrown.
                constructor = (ConstructorInfo)resolved;
            }
            catch (Exception)
            {
                throw;
            }
            foreach (FieldInfo field in targetType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    parameters = constructor.GetParameters();
                    // No receiver slot is needed because newobj creates the instance. For example,
                    // a constructor (int, string) gives types [int, string] and count 2.
                    count = parameters.Length;
                    types = new Type[count];
                    for (index = 0; index < count; index++)
                    {
                        types[index] = parameters[index].ParameterType;
                    }
                    // The return type is the constructor's declaring type, so the delegate returns
                    // the object it creates.
                    dynamicMethod = new DynamicMethod(string.Empty, constructor.DeclaringType, types, targetType, true);
                    il = dynamicMethod.GetILGenerator();
                    // 参数集长度不为0：
                    if (count > 0)
                    {
                        // With count 0 nothing is loaded, and newobj runs the parameterless
                        // constructor.
                        il.Emit(OpCodes.Ldarg_0);
                    }
                    // 参数集长度大于1
                    if (count > 1)
                    {
                        il.Emit(OpCodes.Ldarg_1);
                    }
                    // 参数集长度大于2
                    if (count > 2)
                    {
                        il.Emit(OpCodes.Ldarg_2);
                    }
                    // 参数集长度大于3
                    if (count > 3)
                    {
                        il.Emit(OpCodes.Ldarg_3);
                    }
                    // 参数集长度大于4
                    if (count > 4)
                    {
                        // 在参数集中从第5个元素开始循环到尾部
                        for (argIndex = 4; argIndex < count; argIndex++)
                        {
                            il.Emit(OpCodes.Ldarg_S, argIndex); // 载入指定索引位置上的自变量
                        }
                    }
                    // Newobj allocates the object, runs the constructor with the loaded arguments,
                    // and pushes the new instance that Ret returns.
                    il.Emit(OpCodes.Newobj, constructor); // 调用构造函数创建实例
                    il.Emit(OpCodes.Ret);
                    proxy = dynamicMethod.CreateDelegate(targetType); // 动态调用方法的代理
                    field.SetValue(null, proxy); // 字段 = 代理
                }
                catch (Exception) {}
            }
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcActionAttribute: Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AspMvcActionAttribute()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="versionList"></param>
        public AspMvcActionAttribute(string versionList)
        {
            // Stores the argument; the parameterless constructor leaves AnonymousProperty null.
            AnonymousProperty = versionList;
        }
        /// <summary>
        /// 匿名属性
        /// </summary>
        [UsedImplicitlyAttribute]
        public string AnonymousProperty { get; private set; }
    }

    internal sealed class AddinOptionsClientScope
    {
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
        private static readonly ModuleHandle handlerDisposed; // 模块句柄
        /// <summary>
        /// Caches the same first-module handle used by ExtractMethod.
        /// </summary>
        static AddinOptionsClientScope()
        {
            if (typeof(MulticastDelegate) != null)
            {
                handlerDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }
        public AddinOptionsClientScope()
        {
        }
        /// <summary>
        /// Unlike GroupAttributeClientScope, each delegate runs the constructor on storage the
        /// caller supplies, instead of creating a new object.
        /// </summary>
        public static void ExtractMethod(int typeToken, int methodToken, int genericTypeToken)
        {
            Type targetType;
            ConstructorInfo constructor;
            object resolved;
            Delegate proxy;
            ParameterInfo[] parameters;
            int count;
            Type[] types;
            int index;
            DynamicMethod dynamicMethod;
            ILGenerator il;
            int argIndex;
            try
            {
                ModuleHandle typeModule = handlerDisposed;
                targetType = Type.GetTypeFromHandle(typeModule.ResolveTypeHandle(typeToken));

                // 无值时：
                if (genericTypeToken == 16777215)
                {
                    ModuleHandle methodModule = handlerDisposed;
                    resolved = MethodBase.GetMethodFromHandle(methodModule.ResolveMethodHandle(methodToken));
                }
                // 有值时：
                else
                {
                    ModuleHandle genericModule = handlerDisposed;
                    resolved = MethodBase.GetMethodFromHandle(genericModule.ResolveMethodHandle(methodToken), handlerDisposed.ResolveTypeHandle(genericTypeToken));
                }
                constructor = (ConstructorInfo)resolved;
            }
            catch (Exception)
            {
                throw;
            }
            foreach (FieldInfo field in targetType.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    parameters = constructor.GetParameters();
                    // The first slot is the declaring type by reference, which is the storage the
                    // constructor fills. Because count is at least 1, Ldarg_0 below is always
                    // emitted.
                    count = parameters.Length + 1; // 参数长度+ 1
                    types = new Type[count]; // 参数类型集
                    types[0] = constructor.DeclaringType.MakeByRefType();
                    for (index = 1; index < count; index++) // 参数类型集：从第2个元素开始循环到尾部
                    {
                        types[index] = parameters[index - 1].ParameterType;
                    }
                    // A null return type makes the dynamic method return void.
                    dynamicMethod = new DynamicMethod(string.Empty, null, types, targetType, true);
                    il = dynamicMethod.GetILGenerator(); // 动态调用方法的 Microsoft 中间语言 (MSIL) 生成器
                    // 参数集长度大于0
                    if (count > 0)
                    {
                        il.Emit(OpCodes.Ldarg_0);
                    }
                    // 参数集长度大于1
                    if (count > 1)
                    {
                        il.Emit(OpCodes.Ldarg_1);
                    }
                    // 参数集长度大于2
                    if (count > 2)
                    {
                        il.Emit(OpCodes.Ldarg_2);
                    }
                    // 参数集长度大于3
                    if (count > 3)
                    {
                        il.Emit(OpCodes.Ldarg_3);
                    }
                    // 参数集长度大于4
                    if (count > 4)
                    {
                        // 在参数集中从第5个元素开始循环到尾部
                        for (argIndex = 4; argIndex < count; argIndex++)
                        {
                            il.Emit(OpCodes.Ldarg_S, argIndex); // 载入指定索引位置上的自变量
                        }
                    }
                    // Calling a constructor with call, and with the address as its receiver,
                    // initializes the value in place without allocating. For example, a struct
                    // constructor (int) gives types [T&, int] and emits Ldarg_0, Ldarg_1 and then
                    // call.
                    il.Emit(OpCodes.Call, constructor); // 在已有实例上调用构造函数
                    il.Emit(OpCodes.Ret);
                    proxy = dynamicMethod.CreateDelegate(targetType); // 动态调用方法的代理
                    field.SetValue(null, proxy); // 字段 = 代理
                }
                catch (Exception) {}
            }
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcAreaAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        [UsedImplicitlyAttribute]
        public AspMvcAreaAttribute()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="versionList"></param>
        public AspMvcAreaAttribute(string versionList)
        {
            // The base PathReferenceAttribute's parameterless constructor runs here, so BasePath
            // stays null and only AnonymousProperty is set.
            AnonymousProperty = versionList;
        }
        /// <summary>
        /// 匿名属性
        /// </summary>
        [UsedImplicitlyAttribute]
        public string AnonymousProperty { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcControllerAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AspMvcControllerAttribute()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="versionList"></param>
        public AspMvcControllerAttribute(string versionList)
        {
            // Stores the argument; the parameterless constructor leaves AnonymousProperty null.
            AnonymousProperty = versionList;
        }
        /// <summary>
        /// 匿名属性
        /// </summary>
        [UsedImplicitlyAttribute]
        public string AnonymousProperty { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class BookmarkListClientScope : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BookmarkListClientScope()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class BitmapScopeClientScope : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BitmapScopeClientScope()
        {
        }
    }

    /// <summary>
    /// Only a parameterless constructor exists, so the inherited BasePath is always null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AspMvcPartialViewAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AspMvcSupressViewErrorAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class PluginTokenClientScope : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public PluginTokenClientScope()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ProcessSetClientScope : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProcessSetClientScope()
        {
        }
    }

    /// <summary>
    /// Only a parameterless constructor exists, so the inherited BasePath is always null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AspMvcViewAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AspMvcActionSelectorAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RazorSectionAttribute()
        {
        }
    }
}
