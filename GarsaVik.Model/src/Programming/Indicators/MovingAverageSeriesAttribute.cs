using System;

namespace GarsaVik.Model.Programming.Indicators
{
    /// <summary>
    /// Marks the series of an indicator that a <see cref="Standard.MovingAverage"/> can be laid over.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class MovingAverageSeriesAttribute : Attribute
    {
    }
}
