/*
 * Holds a shared instance plus a helper that gives a TimeSpan's total length in milliseconds as a
 * double, e.g. 1.5 seconds yields 1500.
 */
namespace Common.Tools
{
    using System.Xml.Serialization;


    internal sealed class MenuItemSerializerClientScope
    {
        // FIELDS //

        internal static readonly MenuItemSerializerClientScope versionList = new MenuItemSerializerClientScope();

        internal static double FreeDatabase(ref System.TimeSpan versionList)
        {
            return versionList.TotalMilliseconds;
        }
    }
}
