using System;
using GarsaVik.Model.Client.Chart;

namespace Model.Client
{
    /// <summary>
    /// The charts manager: the charts the programs run on, by id.
    /// </summary>
    public interface ComponentSerializerFunctionType
    {
        IChart ReduceAssistant(Guid chartId);
    }
}
