using System;

namespace Model
{
    public interface StoreLayoutFunctionType<T>
    {
        double? MinStopLoss { get; }

        Guid UnregisterPartition { get; }

        int Number { get; }

        T GetStateOrder();
    }
}
