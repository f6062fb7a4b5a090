namespace Client.DataLayer
{
    using System;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class EmulatorTreeTreeNodeEditor
    {
        internal static byte[] FreeDatabase(long versionList)
        {
            throw new NotSupportedException();
        }
    }
}
