namespace Model {
    using System;

    /// <summary>
    /// Class is the container of the interval.
    /// </summary>
    public sealed class CommandContextFunctionType : DateTimeRange
    {
        public CommandContextFunctionType(DateTime initial, DateTime finish) : base(initial, finish) {
        }
    }
}
