namespace GarsaVik.Model.Client.Login.Enums
{
    /// <summary>
    /// Kind of program update the server announces.
    /// </summary>
    public enum NotificationUpdate
    {
        None,
        Critical,
        Trivial
    }
}
