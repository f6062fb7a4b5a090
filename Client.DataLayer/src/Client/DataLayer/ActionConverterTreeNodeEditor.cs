namespace Client.DataLayer
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class ActionConverterTreeNodeEditor
    {
        internal static long FreeDatabase(string versionList, NumberStyles previousOutput)
        {
            throw new NotSupportedException();
        }
    }
}
