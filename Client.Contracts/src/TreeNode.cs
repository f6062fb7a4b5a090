/*
 * Reads a property through reflection: FreeDatabase returns the PropertyInfo's value on the target
 * object, where the target is null for a static property.
 */
namespace Client.Contracts {
    internal sealed class TreeNode {
        protected internal static readonly TreeNode Instance;

        internal static object FreeDatabase(System.Reflection.PropertyInfo versionList, object previousOutput)
        {
            return versionList.GetValue(previousOutput);
        }
    }
}
