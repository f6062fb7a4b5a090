namespace Model.Client
{
    /// <summary>
    /// The model type carried by a position drag (DragDTO.Type) that the chart and the movable
    /// controls compare against; nothing more of it is used.
    /// </summary>
    public class TextFileScopeFunctionType
    {
    }
}
