namespace GarsaVik.Common.UI.Windows.Models
{
    /// <summary>
    /// File types offered by the save dialogs (the Enum_FileType_* resources name them); the name
    /// of the member is the extension of the saved file.
    /// </summary>
    public enum FileType
    {
        Cs,
        Html,
        Jpeg,
        Pdf,
        Png,
        Xml
    }
}
