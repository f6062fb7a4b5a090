namespace GarsaVik.Common.UI.Windows.Models
{
    /// <summary>
    /// File system errors that have a ready message dialog.
    /// </summary>
    public enum CommonMessage
    {
        DirectoryCreateError,
        FileCreateError,
        FileDeleteError,
        FileOpenError
    }
}
