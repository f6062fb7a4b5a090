namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class ChartToolParameters<TId, TChartId, TTypeName, TData, TOrder>
    {
        public ChartToolParameters(TId id, TChartId chartId, TTypeName typeName, TData data, TOrder order)
        {
            Id = id;
            ChartId = chartId;
            TypeName = typeName;
            Data = data;
            Order = order;
        }

        public TId Id { get; }

        public TChartId ChartId { get; }

        public TTypeName TypeName { get; }

        public TData Data { get; }

        public TOrder Order { get; }
    }
}
