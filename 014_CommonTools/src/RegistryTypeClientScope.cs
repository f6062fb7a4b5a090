namespace Common.Tools
{
    using System.ComponentModel.Composition;

    public interface RegistryTypeClientScope
    {
        /// <summary>
        /// The element type is chosen per call; implementations return a FileManagerClientScope of
        /// that type.
        /// </summary>
        FileManagerClientScope<versionList> FreeDatabase<versionList>();
    }
}
