namespace Model.Client
{
    /// <summary>
    /// The entity of the user settings repository.
    /// </summary>
    public class DirectoryDesignerFunctionType : ViewFunctionType
    {
    }
}
