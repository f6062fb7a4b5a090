namespace GarsaVik.Model.Client.Trade.Events
{
    /// <summary>
    /// Where a change of a position came from: this terminal's user or outside it.
    /// </summary>
    public enum ModificationSource
    {
        User,
        External
    }
}
