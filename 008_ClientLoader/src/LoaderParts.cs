namespace Client.Loader
{
    /// <summary>
    /// A part of the MEF host's composition; no member of it is called in the build.
    /// </summary>
    internal sealed class DriveConverterTreeNodeEditor
    {
    }
}
