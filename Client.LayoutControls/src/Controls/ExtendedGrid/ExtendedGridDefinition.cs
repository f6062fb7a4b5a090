namespace GarsaVik.Client.LayoutControls.Controls.ExtendedGrid
{
    /// <summary>
    /// A column or row definition that can forbid the neighbouring ExtendedGridSplitter to resize it.
    /// </summary>
    public interface ExtendedGridDefinition
    {
        bool IsEnableResize { get; }
    }
}
