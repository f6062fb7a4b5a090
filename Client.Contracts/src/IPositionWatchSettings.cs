namespace Client.Contracts {
    /// <summary>
    /// Contract under which the position watch grid's settings are exported.
    /// </summary>
    public interface IPositionWatchSettings {
    }
}
