namespace Client.DataLayer
{
    using System;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class MenuDesignerTreeNodeEditor
    {
        internal static object FreeDatabase()
        {
            throw new NotSupportedException();
        }
    }
}
