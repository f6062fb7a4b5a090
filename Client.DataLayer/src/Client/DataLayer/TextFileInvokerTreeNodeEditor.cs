namespace Client.DataLayer
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class TextFileInvokerTreeNodeEditor
    {
        internal static Assembly FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }
}
