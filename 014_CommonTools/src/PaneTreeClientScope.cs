namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    /// <summary>
    /// Inherits the generic FreeDatabase method; SortProcess returns a further PaneListClientScope
    /// selected by an int.
    /// </summary>
    public interface PaneTreeClientScope : PaneListClientScope
    {
        FileDesignerClientScope ClearSymbol();
        PaneListClientScope SortProcess(int versionList);
    }
}
