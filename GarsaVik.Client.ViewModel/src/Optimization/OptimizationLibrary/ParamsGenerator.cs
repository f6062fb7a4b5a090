/*
 * Builds the discrete grid for OptimizationProblem from the parameters marked for optimization.
 * Each key is GroupId followed directly by Name, and each value is the parameter's array of
 * states.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using System.Collections.Generic;

namespace GarsaVik.Client.ViewModel.Optimization.OptimizationLibrary
{
    internal sealed class ParamsGenerator : IParamsGenerator
    {
        private ParameterVmCollection parameters;

        public ParamsGenerator(ParameterVmCollection parameters)
        {
            this.parameters = parameters;
        }
        /// <summary>
        /// Rebuilt on every read, so each access returns a new dictionary that reflects the current
        /// check marks.
        /// </summary>
        public Dictionary<string, object[]> Params
        {
            get { return GenerateParametersPlane(parameters); }
        }

        internal Dictionary<string, object[]> GenerateParametersPlane(ParameterVmCollection optimizationParams)
        {
            // Capacity is sized for all parameters, even though only the checked ones are added.
            Dictionary<string, object[]> values = new Dictionary<string, object[]>(optimizationParams.Count);
            foreach (ParameterViewModel parameter in optimizationParams)
            {
                if (parameter.IsCheckedInOptimization)
                {
                    // The two parts are joined with no separator, and Dictionary.Add throws
                    // ArgumentException if two checked parameters produce the same key.
                    string parameterName = parameter.GroupId + parameter.Name;
                    object[] parameterValues = parameter.GetStatesForOptimization();
                    values.Add(parameterName, parameterValues);
                }
            }
            return values;
        }
    }
}
