/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes any object and returns nothing.
 */
namespace Common.Tools
{
    internal sealed class ConditionStreamClientScope
    {
        internal static readonly ConditionStreamClientScope versionList;

        internal static void FreeDatabase(object versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
