namespace Model.Client
{
    /// <summary>
    /// A message the connection publishes on the channel of the current trade account.
    /// </summary>
    public interface IAccountChannelMessage : ITimedMessage
    {
    }
}
