namespace GarsaVik.Model.Client.Log
{
    /// <summary>
    /// Group of an entry of the system log, by which the log view filters.
    /// </summary>
    public enum LogGroup
    {
        Info,
        Error,
        Trade,
        Testing
    }
}
