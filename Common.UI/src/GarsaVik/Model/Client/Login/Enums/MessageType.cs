namespace GarsaVik.Model.Client.Login.Enums
{
    /// <summary>
    /// Kind of a message dialog; the dialogs derive their title from Info, Warning, Error and
    /// Critical.
    /// </summary>
    public enum MessageType
    {
        Info,
        Information,
        Warning,
        Error,
        Critical,
        Message,
        Question,
        Query,
        Confirmation,
        Success,
        Exception,
        Normal
    }
}
