namespace Client.DataLayer
{
    using System;

    internal sealed class EmulatorLoaderTreeNodeEditor
    {
        internal static Exception FreeDatabase()
        {
            return new NotSupportedException();
        }
    }
}
