namespace Client.Contracts {
    /// <summary>
    /// Contract under which the history orders grid's settings are exported.
    /// </summary>
    public interface IHistoryOrdersSettings {
    }
}
