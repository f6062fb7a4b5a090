namespace Model.Client
{
    /// <summary>
    /// A part of the MEF host's composition; no member of it is called in the build.
    /// </summary>
    public sealed class PcitureFunctionType
    {
    }
}
