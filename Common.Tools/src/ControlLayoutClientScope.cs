/*
 * Reads Value from a Lazy collection of Trackable items; the first read runs the factory, and
 * every later read returns that same collection, so changes made through it are seen by later
 * callers.
 */
namespace Common.Tools
{
    internal sealed class ControlLayoutClientScope
    {
        protected internal static readonly ControlLayoutClientScope versionList;

        internal static System.Collections.Generic.ICollection<GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable> FreeDatabase(System.Lazy<System.Collections.Generic.ICollection<GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable>> versionList)
        {
            return versionList.Value;
        }
    }
}
