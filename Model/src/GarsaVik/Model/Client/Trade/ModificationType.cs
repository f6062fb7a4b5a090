namespace GarsaVik.Model.Client.Trade
{
    /// <summary>
    /// Kind of change reported for a position.
    /// </summary>
    public enum ModificationType
    {
        Added,
        AddedFromActive,
        Partial,
        PartiallyClose,
        Close,
        Closed,
        DeletedFromActive,
        Opened,
        Modified,
        PendingCreated,
        Canceled,
        Active = Added,
        Update = Modified,
        Inactive = Closed,
        Delete = Canceled,
        ClosedPartialy = PartiallyClose,
        PendingOrder = PendingCreated,
        PartialDeleted = PartiallyClose
    }
}
