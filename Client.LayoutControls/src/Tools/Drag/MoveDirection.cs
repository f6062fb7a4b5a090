namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
    /// <summary>
    /// The axis along which DragBase measures the start threshold.
    /// </summary>
    public enum MoveDirection
    {
        Both,
        Horizontal,
        Vertical
    }
}
