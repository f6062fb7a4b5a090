using System;
using GarsaVik.Model.Exceptions;

namespace Model.Client
{
    /// <summary>
    /// The trade server refused an order because the market is closed.
    /// </summary>
    public sealed class MarketClosedException : Exception
    {
    }

    /// <summary>
    /// The trade server does not know the strategy an order was sent for.
    /// </summary>
    public sealed class StrategyNotFoundException : Exception
    {
        public StrategyNotFoundException(Guid? strategyId)
        {
            StrategyId = strategyId;
        }

        public Guid? StrategyId { get; }
    }

    /// <summary>
    /// The error a failed task carries: its text, and its server error code (UnknownError when the
    /// failure is no server error).
    /// </summary>
    public static class TextFileLayoutFunctionType
    {
        public static string FreeComponent(AggregateException exception)
        {
            return exception.InnerException.Message;
        }

        public static ServerErrorCode FreeDatabase(this AggregateException exception)
        {
            var error = exception.InnerException.ToServerException();
            return error == null ? ServerErrorCode.UnknownError : error.ErrorCode;
        }
    }
}
