namespace Model
{
    /// <summary>
    /// The assembly's hidden string table. Its packed resource is not part of this build, so the
    /// lookup is not available.
    /// </summary>
    internal sealed class WindowTypeFunctionType
    {
        internal static string FreeDatabase(int offset)
        {
            throw new System.NotSupportedException();
        }
    }
}
