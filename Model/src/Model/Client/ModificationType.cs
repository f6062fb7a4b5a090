namespace GarsaVik.Model.Client.Login.Enums
{
    /// <summary>
    /// What changed on the trade account: a new session, the server's account notifications, or its
    /// removal.
    /// </summary>
    public enum ModificationType
    {
        Session_Id_Changed,
        Updated,
        Activated,
        Blocked,
        Binding,
        Remove
    }
}
