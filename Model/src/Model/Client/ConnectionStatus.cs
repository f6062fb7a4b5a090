namespace GarsaVik.Model.Client.Login.Enums
{
    /// <summary>
    /// State of the connection to the servers, from lost to the best rating of the ping times.
    /// </summary>
    public enum ConnectionStatus
    {
        Disconnected,
        Unreacheble,
        UnreacheblePoor,
        Normal,
        NormalGood,
        NormalHigh,
        NormalHight,
        // Before the first status message.
        Unknown,
        GarsaVikConnected,
        None = Disconnected,
        Offline = Disconnected,
        NotConnected = Disconnected,
        Connected = Normal
    }
}
