namespace Common.Tools
{
    /// <summary>
    /// Holds BitmapDesignerClientScope consumers for one value type; the first two members take a
    /// consumer and the third takes a value.
    /// </summary>
    public interface DockingPaneStackClientScope<versionList>
    {
        void FreeComponent(BitmapDesignerClientScope<versionList> p0);

        void FreeDatabase(BitmapDesignerClientScope<versionList> p0);

        void ClearSymbol(versionList p0);
    }
}
