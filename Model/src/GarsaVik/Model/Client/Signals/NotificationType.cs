namespace GarsaVik.Model.Client.Signals
{
    /// <summary>
    /// How a signal notifies the user.
    /// </summary>
    public enum NotificationType
    {
        Sound,
        Sms,
        Email,
        Popup = Sound,
        Alert = Sound
    }
}
