namespace Client.UIX
{
    /// <summary>
    /// The name the chart tab calls the part's string table by.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int offset)
        {
            return MemoryTreeTreeNodeEditor.FreeDatabase(offset);
        }
    }
}
