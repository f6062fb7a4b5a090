namespace Client.Loader
{
    /// <summary>
    /// Parts of the MEF host's composition; no member of them is called in the build.
    /// </summary>
    internal sealed class DriveConverterTreeNodeEditor
    {
    }
}
