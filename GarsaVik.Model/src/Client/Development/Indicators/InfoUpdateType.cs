namespace GarsaVik.Model.Client.Development.Indicators
{
    /// <summary>
    /// Kind of change made to an indicator or trade system info.
    /// </summary>
    public enum InfoUpdateType
    {
        Create,
        Update,
        Delete,
        Existing,
        Metadata,
        Custom,
        ArgumentsChanged,
        BeingInitialized,
        Add = Create,
        Added = Create,
        Updated = Update,
        Removed = Delete
    }
}
