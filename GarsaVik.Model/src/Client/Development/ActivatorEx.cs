using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Security;

namespace GarsaVik.Model.Client.Development
{
    public static class ActivatorEx
    {
        /// <summary>
        /// CreateInstanceAndUnwrap for object wrapped into MarshalByRef
        /// A public or non-public constructor matching the arguments will be used
        /// </summary>
        /// <typeparam name="T">Type if the object you want to create (must be inherited from MarshalByRef)</typeparam>
        /// <param name="domain">AppDomain to create object in</param>
        /// <param name="args">Constructor arguments</param>
        /// <returns>Unmarshalled proxy for object of type T</returns>
        [SecuritySafeCritical]
        public static T CreateInstanceAndUnwrap<T>(AppDomain domain, params object[] args)
        {
            // The type is loaded from the file path of T's assembly manifest module, not by
            // assembly name.
            var type = typeof(T);
            return (T)CreateInstanceInternal(domain, type.FullName, type.Assembly.ManifestModule.FullyQualifiedName, args);
        }

        /// <summary>
        /// CreateInstanceAndUnwrap for object wrapped into MarshalByRef
        /// Arguments are not be taken in consider.
        /// </summary>
        /// <typeparam name="T">Type if the object you want to create (must be inherited from MarshalByRef)</typeparam>
        /// <param name="assyName">Object type assembly name</param>
        /// <param name="typeName">Object type name</param>
        /// <returns>Unmarshalled proxy for object of type T</returns>
        [SecuritySafeCritical]
        public static T CreateInstanceAndUnwrap<T>(string assyName, string typeName)
        {
            // Creates the instance in the current application domain.
            var domain = AppDomain.CurrentDomain;
            return CreateInstanceAndUnwrap<T>(domain, assyName, typeName);
        }

        /// <summary>
        /// CreateInstanceAndUnwrap for object wrapped into MarshalByRef
        /// Arguments are not be taken in consider.
        /// </summary>
        /// <typeparam name="T">Type if the object you want to create (must be inherited from MarshalByRef)</typeparam>
        /// <param name="domain">Domain to create instance in</param>
        /// <param name="assyName">Object type assembly name</param>
        /// <param name="typeName">Object type name</param>
        /// <returns>Unmarshalled proxy for object of type T</returns>
        [SecuritySafeCritical]
        public static T CreateInstanceAndUnwrap<T>(AppDomain domain, string assyName, string typeName)
        {
            // Only assemblies already loaded in the domain are searched. SingleOrDefault throws if
            // two loaded assemblies share the full name.
            var type = domain.GetAssemblies()
                .SingleOrDefault(a => a.FullName == assyName);

            if (type == null)
            {
                throw new TypeLoadException("Can't create object because assembly is not loaded");
            }
            return (T) CreateInstanceInternal(domain, typeName, type.ManifestModule.FullyQualifiedName);
        }

        [SecuritySafeCritical]
        private static object CreateInstanceInternal(AppDomain domain, string typeName,
            string assyLocation, params object[] args)
        {
            // The public and non-public instance constructor flags allow internal or private
            // constructors. The culture is invariant, so argument binding does not depend on the
            // locale.
            var result = Activator.CreateInstanceFrom(domain, assyLocation, typeName,
                    false, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                    null, args, CultureInfo.InvariantCulture, null);
            return result.Unwrap();
        }
    }
}
