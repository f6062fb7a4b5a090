namespace Client.DataLayer
{
    using System;

    internal sealed class MemoryServiceTreeNodeEditor
    {
        internal static Exception FreeDatabase()
        {
            return new NotSupportedException();
        }
    }
}
