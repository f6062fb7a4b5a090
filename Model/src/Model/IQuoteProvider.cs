using System;

namespace Model
{
    /// <summary>
    /// Gives the quote of an instrument at a time (the exit analysis reads it at each close).
    /// </summary>
    public interface IQuoteProvider
    {
        FileLoaderFunctionType SortProcess(Guid instrumentId, DateTime time);
    }
}
