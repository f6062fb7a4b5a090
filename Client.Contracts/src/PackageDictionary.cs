/*
 * Builds a PropertyChangedEventArgs for the given property name. In WPF binding, a null or empty
 * name means that all properties changed.
 */
namespace Client.Contracts {
    internal sealed class PackageDictionary {
        internal static readonly PackageDictionary Instance;

        internal static System.ComponentModel.PropertyChangedEventArgs FreeDatabase(string versionList)
        {
            return new System.ComponentModel.PropertyChangedEventArgs(versionList);
        }
    }
}
