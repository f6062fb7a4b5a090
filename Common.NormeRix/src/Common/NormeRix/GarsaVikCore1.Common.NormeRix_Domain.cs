/*
 * Fills private static delegate fields of a type at run time so that invoking each field calls a
 * method or constructor picked by metadata token. Each of the three classes takes a type token, a
 * method token and a third token, resolves them against the module handle its static constructor
 * cached, then builds a delegate for every non-public static field of the resolved type and stores
 * it with SetValue. One binds a method, directly or through a dynamic method, one builds a dynamic
 * method that creates a new object through a constructor, and one builds a dynamic method that
 * runs a constructor on a value passed by reference. The static constructor runs before any of
 * these static methods, so the module handle is in place first. The second namespace holds two
 * enums for chart drawing tools and line widths.
 */
namespace Common.NormeRix
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Windows;
    using GarsaVik.Common.NormeRix.Model;

    internal sealed class ViewCollectionClientScope
    {
        private static readonly Int32 versionList;
        private static readonly Int32 previousOutput;
        private static readonly Int32 logDisposed;
        private static readonly Int32 @lock;
        private static readonly Int32 childLog;
        private static readonly Int32 rootCaption;
        private static readonly Int32 messageToken;
        private static readonly Int32 reasonLength;
        private static readonly Int32 previousAddress;
        private static readonly Int32 messagePosition;
        private static readonly Int32 optionsInstance;
        private static readonly Int32 urlToken;
        private static readonly Int32 propStoreEnabled;
        private static readonly Int32 fontID;
        private static readonly Int32 outputSet;
        private static readonly Int32 syncObjectInstance;
        private static readonly Int32 colorCollection;
        private static readonly Int32 nodeHeader;
        private static readonly Int32 idCount;
        private static readonly Int32 queryHandle;

        /// <summary>
        /// Module handle used to turn the integer tokens into type and method handles; it is set
        /// only by the static constructor and stays at its default value if the check there finds
        /// no type.
        /// </summary>
        private static readonly ModuleHandle handlerDisposed;

        static ViewCollectionClientScope()
        {
            // The MulticastDelegate handle from QueueSiteClientScope must resolve to a type before
            // the first module of the executing assembly is cached; every token passed to
            // DisconnectPciture is then looked up in that module.
            if (Type.GetTypeFromHandle(QueueSiteClientScope.FreeComponent()) != null)
            {
                handlerDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public ViewCollectionClientScope()
        {
        }

        private Int32 ExtractMethod
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Binds every non-public static field of the type named by versionList to the method named
        /// by previousOutput. logDisposed supplies a declaring type for the method lookup, except
        /// that the value 16777215 selects the lookup with no type; for example tokens for type T,
        /// method M and 16777215 resolve M alone, then fill each of T's static delegate fields.
        /// </summary>
        public static void DisconnectPciture(Int32 versionList, Int32 previousOutput, Int32 logDisposed)
        {
            var c = Type.GetTypeFromHandle(handlerDisposed.ResolveTypeHandle(versionList));
            MethodInfo mi;

            try
            {
                // The resolved method is cast to MethodInfo, so a token naming a constructor makes
                // this throw InvalidCastException, which the catch passes on unchanged.
                mi = logDisposed == 16777215 ?
                    (MethodInfo)MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput)) :
                    (MethodInfo)MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput), handlerDisposed.ResolveTypeHandle(logDisposed));
            }
            catch (Exception)
            {
                throw;
            }

            // Each field gets its own delegate; a field whose delegate can't be created or
            // assigned, for example because its delegate type doesn't match the method signature,
            // is skipped by the empty catch and keeps its value.
            foreach (var fi in c.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    Delegate fd;

                    if (mi.IsStatic)
                    {
                        // A static method is bound directly, with no dynamic method, which needs
                        // the field's delegate type to match the method's signature.
                        fd = Delegate.CreateDelegate(fi.FieldType, mi);
                    }
                    else
                    {
                        // For an instance method the target becomes an extra leading parameter: a
                        // method taking (int, string) yields the parameter list (target, int,
                        // string), so length is 3.
                        var pi = mi.GetParameters();
                        var length = pi.Length + 1;
                        var pt = SolutionSerializerClientScope.FreeComponent(length);

                        // A value-type target is passed by reference so the call gets the managed
                        // pointer an instance method on a struct needs; a reference-type target is
                        // typed as object.
                        if (mi.DeclaringType.IsValueType)
                        {
                            pt[0] = mi.DeclaringType.MakeByRefType();
                        }
                        else
                        {
                            pt[0] = typeof(object);
                        }

                        for (var i = 1; i < length; i++)
                        {
                            pt[i] = pi[i - 1].ParameterType;
                        }

                        // The dynamic method is owned by the resolved type c and skips visibility
                        // checks through the last argument, which lets it call non-public members.
                        var method = new DynamicMethod(String.Empty, mi.ReturnType, pt, c, true);
                        var il = method.GetILGenerator();

                        // The arguments are pushed in order, the first four with their short
                        // opcodes and any further ones with Ldarg_S, so the call receives exactly
                        // the dynamic method's own parameter list.
                        il.Emit(OpCodes.Ldarg_0);

                        if (length > 1)
                        {
                            il.Emit(OpCodes.Ldarg_1);
                        }

                        if (length > 2)
                        {
                            il.Emit(OpCodes.Ldarg_2);
                        }

                        if (length > 3)
                        {
                            il.Emit(OpCodes.Ldarg_3);
                        }

                        if (length > 4)
                        {
                            for (var j = 4; j < length; j++)
                            {
                                il.Emit(OpCodes.Ldarg_S, j);
                            }
                        }

                        // Callvirt is emitted when the field is family-or-assembly and Call
                        // otherwise; the method's return value, if any, is returned unchanged.
                        il.Emit(fi.IsFamilyOrAssembly ? OpCodes.Callvirt : OpCodes.Call, mi);
                        il.Emit(OpCodes.Ret);

                        // The delegate is created with c as its delegate type, so this succeeds
                        // only when the resolved type is itself a delegate type; otherwise the
                        // catch skips the field.
                        fd = method.CreateDelegate(c);
                    }

                    // The field is static, so null stands for the instance.
                    fi.SetValue(null, fd);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    internal sealed class StoreStackClientScope
    {
        private static readonly Int32 versionList;
        private static readonly Int32 previousOutput;
        private static readonly Int32 logDisposed;
        private static readonly Int32 @lock;
        private static readonly Int32 childLog;
        private static readonly Int32 rootCaption;
        private static readonly Int32 messageToken;
        private static readonly Int32 reasonLength;
        private static readonly Int32 previousAddress;
        private static readonly Int32 messagePosition;
        private static readonly Int32 optionsInstance;
        private static readonly Int32 urlToken;
        private static readonly Int32 propStoreEnabled;
        private static readonly Int32 fontID;
        private static readonly Int32 outputSet;
        private static readonly Int32 syncObjectInstance;
        private static readonly Int32 colorCollection;
        private static readonly Int32 nodeHeader;
        private static readonly Int32 idCount;
        private static readonly Int32 queryHandle;

        private static readonly ModuleHandle handlerDisposed;

        static StoreStackClientScope()
        {
            if (Type.GetTypeFromHandle(QueueSiteClientScope.FreeComponent()) != null)
            {
                handlerDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public StoreStackClientScope()
        {
        }

        /// <summary>
        /// Works like DisconnectPciture but for a constructor: each non-public static field of the
        /// type named by versionList gets a delegate that takes the constructor's parameters and
        /// returns a new instance of its declaring type, and 16777215 in logDisposed again selects
        /// the lookup without a declaring type.
        /// </summary>
        public static void ExtractMethod(Int32 versionList, Int32 previousOutput, Int32 logDisposed)
        {
            var c = Type.GetTypeFromHandle(handlerDisposed.ResolveTypeHandle(versionList));
            ConstructorInfo ci;

            try
            {
                // The resolved method is cast to ConstructorInfo, so a token naming an ordinary
                // method throws here and the exception is passed on.
                ci = logDisposed == 16777215 ?
                    (ConstructorInfo)MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput)) :
                    (ConstructorInfo)MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput), handlerDisposed.ResolveTypeHandle(logDisposed));
            }
            catch (Exception)
            {
                throw;
            }

            foreach (var fi in c.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    // The parameter list is exactly the constructor's, with no target slot,
                    // because Newobj allocates the object; a constructor with no parameters gives
                    // length 0 and no argument is loaded.
                    var pi = ci.GetParameters();
                    var length = pi.Length;
                    var pt = SolutionSerializerClientScope.FreeComponent(length);

                    for (var i = 0; i < length; i++)
                    {
                        pt[i] = pi[i].ParameterType;
                    }

                    var method = new DynamicMethod(String.Empty, ci.DeclaringType, pt, c, true);
                    var il = method.GetILGenerator();

                    if (length > 0)
                    {
                        il.Emit(OpCodes.Ldarg_0);
                    }

                    if (length > 1)
                    {
                        il.Emit(OpCodes.Ldarg_1);
                    }

                    if (length > 2)
                    {
                        il.Emit(OpCodes.Ldarg_2);
                    }

                    if (length > 3)
                    {
                        il.Emit(OpCodes.Ldarg_3);
                    }

                    if (length > 4)
                    {
                        for (var i = 4; i < length; i++)
                        {
                            il.Emit(OpCodes.Ldarg_S, i);
                        }
                    }

                    // Newobj allocates the object, runs the constructor with the loaded arguments
                    // and leaves the new instance on the stack for Ret.
                    il.Emit(OpCodes.Newobj, ci);
                    il.Emit(OpCodes.Ret);

                    var fd = method.CreateDelegate(c);

                    fi.SetValue(null, fd);
                }
                catch (Exception)
                {
                }
            }
        }
    }

    internal sealed class PackageTableClientScope
    {
        private static readonly Int32 versionList;
        private static readonly Int32 previousOutput;
        private static readonly Int32 logDisposed;
        private static readonly Int32 @lock;
        private static readonly Int32 childLog;
        private static readonly Int32 rootCaption;
        private static readonly Int32 messageToken;
        private static readonly Int32 reasonLength;
        private static readonly Int32 previousAddress;
        private static readonly Int32 messagePosition;
        private static readonly Int32 optionsInstance;
        private static readonly Int32 urlToken;
        private static readonly Int32 propStoreEnabled;
        private static readonly Int32 fontID;
        private static readonly Int32 outputSet;
        private static readonly Int32 syncObjectInstance;
        private static readonly Int32 colorCollection;
        private static readonly Int32 nodeHeader;
        private static readonly Int32 idCount;
        private static readonly Int32 queryHandle;

        private static readonly ModuleHandle handlerDisposed;

        static PackageTableClientScope()
        {
            if (Type.GetTypeFromHandle(QueueSiteClientScope.FreeComponent()) != null)
            {
                handlerDisposed = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle;
            }
        }

        public PackageTableClientScope()
        {
        }

        /// <summary>
        /// Like StoreStackClientScope.ExtractMethod, but the delegate runs the constructor on an
        /// existing value instead of allocating one: its first parameter is a reference to the
        /// declaring type and it returns nothing.
        /// </summary>
        public static void ExtractMethod(Int32 versionList, Int32 previousOutput, Int32 logDisposed)
        {
            var c = Type.GetTypeFromHandle(handlerDisposed.ResolveTypeHandle(versionList));
            ConstructorInfo ci;

            try
            {
                ci = logDisposed == 16777215 ?
                    (ConstructorInfo)MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput)) :
                    (ConstructorInfo)MethodBase.GetMethodFromHandle(handlerDisposed.ResolveMethodHandle(previousOutput), handlerDisposed.ResolveTypeHandle(logDisposed));
            }
            catch (Exception)
            {
                throw;
            }

            foreach (var fi in c.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.GetField))
            {
                try
                {
                    var pi = ci.GetParameters();
                    // The extra slot holds the by-ref target, so a constructor taking one int
                    // gives (ref T, int) and length 2; length is at least 1, so the length > 0
                    // check below always holds.
                    var length = pi.Length + 1;
                    var pt = SolutionSerializerClientScope.FreeComponent(length);

                    pt[0] = ci.DeclaringType.MakeByRefType();

                    for (var i = 1; i < length; i++)
                    {
                        pt[i] = pi[i - 1].ParameterType;
                    }

                    var method = new DynamicMethod(String.Empty, null, pt, c, true);
                    var il = method.GetILGenerator();

                    if (length > 0)
                    {
                        il.Emit(OpCodes.Ldarg_0);
                    }

                    if (length > 1)
                    {
                        il.Emit(OpCodes.Ldarg_1);
                    }

                    if (length > 2)
                    {
                        il.Emit(OpCodes.Ldarg_2);
                    }

                    if (length > 3)
                    {
                        il.Emit(OpCodes.Ldarg_3);
                    }

                    if (length > 4)
                    {
                        for (var i = 4; i < length; i++)
                        {
                            il.Emit(OpCodes.Ldarg_S, i);
                        }
                    }

                    // Call, not Newobj, invokes the constructor as an ordinary instance method on
                    // the address passed first, which initialises that value in place.
                    il.Emit(OpCodes.Call, ci);
                    il.Emit(OpCodes.Ret);

                    var fd = method.CreateDelegate(c);

                    fi.SetValue(null, fd);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

namespace GarsaVik.Common.NormeRix.Model
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Kinds of drawing tools, numbered from 0 in declaration order.
    /// </summary>
    public enum InstrumentType
    {
        TrendLine = 0,
        Ray = 1,
        Line = 2,
        HLine = 3,
        Shapes = 4,
        Fibonacci = 5,
        FibonacciLevels = 6,
        Text = 7,
        Symbols = 8,
        PriceSymbol = 9
    }

    /// <summary>
    /// As a data contract enum, only members marked EnumMember serialize, and they do so by name;
    /// the values run from 1 to 6, so default(LineThickness), which is 0, matches no named member.
    /// </summary>
    [DataContract]
    public enum LineThickness
    {
        [EnumMember]
        Thickness1 = 1,

        [EnumMember]
        Thickness2 = 2,
        
        [EnumMember]
        Thickness3 = 3,
        
        [EnumMember]
        Thickness4 = 4,
        
        [EnumMember]
        Thickness5 = 5,
        
        [EnumMember]
        Thickness6 = 6,
    }
}
