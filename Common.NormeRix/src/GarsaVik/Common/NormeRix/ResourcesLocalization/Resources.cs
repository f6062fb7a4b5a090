namespace GarsaVik.Common.NormeRix.ResourcesLocalization
{
    /// <summary>
    /// The part's localized resources; only its type is used.
    /// </summary>
    internal class Resources
    {
    }
}
