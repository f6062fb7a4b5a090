/*
 * Exposes parameters as a map from each name to an array of values.
 */
using System.Collections.Generic;

namespace GarsaVik.Client.ViewModel.Optimization.OptimizationLibrary
{
    public interface IParamsGenerator
    {
        Dictionary<string, object[]> Params { get; }
    }
}
