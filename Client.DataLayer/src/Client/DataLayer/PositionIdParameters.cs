namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class PositionIdParameters<TPositionId>
    {
        public PositionIdParameters(TPositionId positionId)
        {
            PositionId = positionId;
        }

        public TPositionId PositionId { get; }
    }
}
