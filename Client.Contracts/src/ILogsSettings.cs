namespace Client.Contracts {
    /// <summary>
    /// Contract under which the logs grid's settings are exported.
    /// </summary>
    public interface ILogsSettings {
    }
}
