/*
 * Wraps a factory for a collection of Trackable items in a Lazy, so the collection is built on the
 * first read of Value, as ControlLayoutClientScope.FreeDatabase does, rather than here.
 */
namespace Common.Tools
{
    internal sealed class GroupConverterClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly GroupConverterClientScope versionList;

        internal static System.Lazy<System.Collections.Generic.ICollection<GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable>> FreeDatabase(System.Func<System.Collections.Generic.ICollection<GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable>> versionList)
        {
            // With Lazy's default thread-safe mode the factory runs at most once and its result is
            // cached. A null factory makes the constructor throw ArgumentNullException.
            return new System.Lazy<System.Collections.Generic.ICollection<GarsaVik.Common.Tools.ChangeTracking.Contract.Trackable>>(versionList);
        }
    }
}
