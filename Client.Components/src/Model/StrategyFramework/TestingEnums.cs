// Model.StrategyFramework is declared by no part; only 002's converters use these two enums.
namespace Model.StrategyFramework
{
    /// <summary>Which orders a tester parameter applies to (TestParameterOrderConverter captions Position and PendingOrders).</summary>
    public enum TestParameterOrder
    {
        Position,
        PendingOrders
    }

    /// <summary>Merge mode of tester results; NonZeroOpacityConverter only reads its underlying value.</summary>
    public enum TestingMergeTypes
    {
        None
    }
}
