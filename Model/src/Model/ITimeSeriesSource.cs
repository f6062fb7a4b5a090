/*
 * Named series queried by time. It returns a single record or entry at a moment, answers Contains
 * checks, and returns records or entries between start and end as sequences.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public interface ITimeSeriesSource
    {
        string Name { get; }

        CommandContextFunctionType GetRecord(DateTime time);

        FileTypeFunctionType GetEntry(DateTime time);

        bool Contains(DateTime time);

        IEnumerable<CommandContextFunctionType> GetRecords(DateTime start, DateTime end);

        IEnumerable<FileTypeFunctionType> GetEntries(DateTime start, DateTime end);
    }
}
