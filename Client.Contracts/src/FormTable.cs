/*
 * Sets a property through reflection: FreeDatabase writes a value into the given property of a
 * target object.
 */
namespace Client.Contracts {
    internal sealed class FormTable {
        protected internal static readonly FormTable Instance;

        /// <summary>
        /// previousOutput is the target instance, or null for a static property, and logDisposed is
        /// the value that gets stored.
        /// </summary>
        internal static void FreeDatabase(System.Reflection.PropertyInfo versionList, object previousOutput, object logDisposed)
        {
            versionList.SetValue(previousOutput, logDisposed);
        }
    }
}
