/*
 * Resolves names against a type's members through ITypeMap: choosing a constructor for a list of
 * names and types, finding a constructor parameter by name, and resolving a name to a property or
 * field. DefaultTypeMap reflects its type once at construction, caching instance fields and
 * readable properties of any visibility. Its private nested classes hold the type or name that
 * each LINQ predicate compares against. CustomPropertyTypeMap instead offers only the
 * parameterless constructor and leaves property lookup to a function supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static PaneLayout;

namespace Client.DataLayer
{
    public sealed class DefaultTypeMap : ITypeMap
    {
        /// <summary>
        /// Instance fields of the mapped type, public and non-public, as GetFields returns them.
        /// </summary>
        private readonly List<FieldInfo> versionList;

        /// <summary>
        /// Instance properties of any visibility that have a getter, as kept by PublishProject.
        /// </summary>
        private readonly List<PropertyInfo> previousOutput;

        private readonly Type logDisposed;

        public DefaultTypeMap(Type versionList)
        {
            if (versionList == null)
            {
                throw new ArgumentNullException(nameof(versionList));
            }

            this.versionList = ReduceAssistant(versionList);
            previousOutput = PublishProject(versionList);
            logDisposed = versionList;
        }

        /// <summary>
        /// Returns the property's getter, non-public included, or null when it has none. For an
        /// inherited property, the getter is looked up again by name on the declaring type.
        /// </summary>
        internal static MethodInfo SearchStream(PropertyInfo versionList, Type previousOutput)
        {
            if (versionList.DeclaringType != previousOutput)
            {
                return versionList.DeclaringType.GetProperty(versionList.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetGetMethod(true);
            }

            return versionList.GetGetMethod(true);
        }

        internal static List<PropertyInfo> PublishProject(Type versionList)
        {
            ActivityManager filter = new ActivityManager();
            filter.versionList = versionList;
            // Keeps only properties whose getter lookup is non-null, so write-only properties are
            // dropped.
            return ((IEnumerable<PropertyInfo>)filter.versionList.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).Where(new Func<PropertyInfo, bool>(filter.FreeDatabase)).ToList();
        }

        internal static List<FieldInfo> ReduceAssistant(Type versionList)
        {
            return versionList.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).ToList();
        }

        public ConstructorInfo FindConstructor(string[] versionList, Type[] previousOutput)
        {
            ConstructorInfo[] constructors = logDisposed.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Order: public first, then other non-private, then private; within each group, fewest
            // parameters first.
            using (IEnumerator<ConstructorInfo> enumerator = constructors.OrderBy(new Func<ConstructorInfo, int>(candidate => candidate.IsPublic ? 0 : (candidate.IsPrivate ? 2 : 1))).ThenBy(new Func<ConstructorInfo, int>(candidate => candidate.GetParameters().Length)).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ConstructorInfo constructor = enumerator.Current;
                    ParameterInfo[] parameters = constructor.GetParameters();
                    // The first parameterless constructor reached wins at once. A public one
                    // therefore always wins, while a private one yields to any earlier public or
                    // non-private match.
                    if (parameters.Length == 0)
                    {
                        return constructor;
                    }

                    // Names are indexed alongside types, so the name array must be at least as
                    // long as the type array.
                    if (parameters.Length == previousOutput.Length)
                    {
                        int index = 0;
                        for (; index < parameters.Length; index++)
                        {
                            // A name mismatch breaks out with index below the length, which
                            // rejects this constructor.
                            if (!StringComparer.OrdinalIgnoreCase.Equals(parameters[index].Name, versionList[index]))
                            {
                                break;
                            }

                            // A byte[] value is accepted for a parameter whose type's full name is
                            // exactly BinaryParameterType.
                            if (previousOutput[index] == typeof(byte[]) && parameters[index].ParameterType.FullName == "BinaryParameterType")
                            {
                                continue;
                            }

                            // By-ref parameters are compared by their element type, nullable ones by their underlying type.
                            Type parameterType = parameters[index].ParameterType.IsByRef ? parameters[index].ParameterType.GetElementType() : parameters[index].ParameterType;
                            parameterType = Nullable.GetUnderlyingType(parameterType) ?? parameterType;
                            // Example: an enum parameter backed by int accepts int, and a char
                            // parameter accepts string. Any other type difference breaks out and
                            // rejects the constructor.
                            if (parameterType != previousOutput[index])
                            {
                                if (parameterType.IsEnum && parameterType.GetEnumUnderlyingType() == previousOutput[index])
                                {
                                    continue;
                                }

                                if (parameterType != typeof(char))
                                {
                                    break;
                                }

                                if (previousOutput[index] != typeof(string))
                                {
                                    break;
                                }
                            }
                        }

                        // Index reaches the length only when no break occurred, meaning every name
                        // and type matched.
                        if (index == parameters.Length)
                        {
                            return constructor;
                        }
                    }
                }
            }

            // Null when no constructor is parameterless or fully matches.
            return null;
        }

        /// <summary>
        /// Picks the first parameter whose name matches ignoring case. When none does, the returned
        /// map still carries the name, paired with a null parameter.
        /// </summary>
        public IMemberMap GetConstructorParameter(ConstructorInfo versionList, string previousOutput)
        {
            ParameterInfo[] parameters;
            TreeNodeProvider filter = new TreeNodeProvider();
            filter.versionList = previousOutput;
            parameters = versionList.GetParameters();
            return new SimpleMemberMap(filter.versionList, parameters.FirstOrDefault(new Func<ParameterInfo, bool>(filter.FreeDatabase)));
        }

        /// <summary>
        /// Lookup order is exact property name, then property ignoring case, then exact field name,
        /// then field ignoring case, and the first hit wins. Properties beat fields even on a
        /// weaker match: for name id with property Id and field id, Id is returned.
        /// </summary>
        public IMemberMap ResolveAddin(string versionList)
        {
            PropertyInfo property;
            PathConverter filter = new PathConverter();
            filter.versionList = versionList;
            PropertyInfo propertyInfo = previousOutput.FirstOrDefault(new Func<PropertyInfo, bool>(filter.FreeDatabase));
            if (propertyInfo == null)
            {
                propertyInfo = previousOutput.FirstOrDefault(new Func<PropertyInfo, bool>(filter.ClearSymbol));
            }

            property = propertyInfo;
            if (property != null)
            {
                return new SimpleMemberMap(filter.versionList, property);
            }

            FieldInfo fieldInfo = this.versionList.FirstOrDefault(new Func<FieldInfo, bool>(filter.SortProcess)) ?? this.versionList.FirstOrDefault(new Func<FieldInfo, bool>(filter.ShowResource));
            if (fieldInfo != null)
            {
                return new SimpleMemberMap(filter.versionList, fieldInfo);
            }

            // Null when no property or field matches in any of the four passes.
            return null;
        }

        /// <summary>
        /// Carries the reflected type into the property filter used by PublishProject.
        /// </summary>
        private sealed class ActivityManager
        {
            public Type versionList;

            public bool FreeDatabase(PropertyInfo versionList)
            {
                return DefaultTypeMap.SearchStream(versionList, this.versionList) != null;
            }
        }

        /// <summary>
        /// Carries the parameter name searched by GetConstructorParameter.
        /// </summary>
        private sealed class TreeNodeProvider
        {
            public string versionList;

            public bool FreeDatabase(ParameterInfo versionList)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(versionList.Name, this.versionList);
            }
        }

        /// <summary>
        /// Carries the name for ResolveAddin; its four predicates pair exact and case-insensitive
        /// comparison with properties and fields.
        /// </summary>
        private sealed class PathConverter
        {
            public string versionList;

            public bool FreeDatabase(PropertyInfo versionList)
            {
                return StringComparer.Ordinal.Equals(versionList.Name, this.versionList);
            }

            public bool ClearSymbol(PropertyInfo versionList)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(versionList.Name, this.versionList);
            }

            public bool SortProcess(FieldInfo versionList)
            {
                return StringComparer.Ordinal.Equals(versionList.Name, this.versionList);
            }

            public bool ShowResource(FieldInfo versionList)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(versionList.Name, this.versionList);
            }
        }
    }
    /// <summary>
    /// Type map whose property lookup is done entirely by the supplied function, called with the
    /// mapped type and the name.
    /// </summary>
    public sealed class CustomPropertyTypeMap : ITypeMap
    {
        private readonly Type logDisposed;

        private readonly Func<Type, string, PropertyInfo> rootCaption;

        public CustomPropertyTypeMap(Type versionList, Func<Type, string, PropertyInfo> previousOutput)
        {
            if (versionList == null)
            {
                throw new ArgumentNullException(nameof(versionList));
            }

            if (previousOutput == null)
            {
                throw new ArgumentNullException(nameof(previousOutput));
            }

            logDisposed = versionList;
            rootCaption = previousOutput;
        }

        /// <summary>
        /// Ignores the names and types and returns the public parameterless constructor, or null if
        /// the type has none.
        /// </summary>
        public ConstructorInfo FindConstructor(string[] versionList, Type[] previousOutput)
        {
            return logDisposed.GetConstructor(Type.EmptyTypes);
        }

        public IMemberMap GetConstructorParameter(ConstructorInfo versionList, string previousOutput)
        {
            // Constructor parameters are never mapped by this type; every call throws.
            throw new NotSupportedException();
        }

        public IMemberMap ResolveAddin(string versionList)
        {
            PropertyInfo property = rootCaption(logDisposed, versionList);
            // A null from the function means the name is unmapped, so null is returned rather than
            // a map.
            if (property == null)
            {
                return null;
            }

            return new SimpleMemberMap(versionList, property);
        }
    }
}
