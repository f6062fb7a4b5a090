/*
 * Picks a parameter view model type for a model parameter by testing its type in a fixed order. It
 * also reads the saved state back from a parameter view model, marking whether it is a lots
 * parameter.
 */
using System;
using System.Collections.ObjectModel;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters
{
    public static class ParameterFactory
    {
        /// <summary>
        /// Order matters. A decimal marked IsLot becomes a LotsParameter before the plain decimal
        /// test is reached. Any type not matched above whose value's text parses as a 32-bit
        /// integer becomes a NumberParameter, so a long with value 5 lands there. Enums are only
        /// checked when that parse fails. Anything else throws NotSupportedException.
        /// </summary>
        public static ParameterViewModel CreateFromParameter(Parameter parameter)
        {
           
            if (parameter.IsLot && (parameter.Type == typeof(decimal)))
            {
                return new LotsParameter(parameter);
            }
            if (parameter.Type == typeof(DateTime))
            {
                return new DateTimeParameter(parameter);
            }
            if (parameter.Type == typeof(bool))
            {
                return new BoolParameter(parameter);
            }
            if (parameter.Type == typeof(string))
            {
                return new TextParameter(parameter);
            }
            if (parameter.Type == typeof(decimal))
            {
                return new DecimalNumberParameter(parameter);
            }
            if (parameter.Type == typeof(double))
            {
                return new DoubleNumberParameter(parameter);
            }
            if (parameter.Type == typeof(float))
            {
                return new FloatNumberParameter(parameter);
            }
            int tmp;
            if (Int32.TryParse(parameter.Value.ToString(),out tmp))
            {
                return new NumberParameter(parameter);
            }
            // Each enum value becomes an item showing its EnumDescriptionConverter text. The
            // selected item stays null if no value equals parameter.Value.
            if (parameter.Type.IsEnum)
            {
                var items = new ObservableCollection<IListParameterItem>();
                ListParameterItem selectedItem = null;
                foreach (Enum val in Enum.GetValues(parameter.Type))
                {
                    var it = new ListParameterItem(EnumDescriptionConverter.Convert(val), val);
                    items.Add(it);
                    if (Equals(val, parameter.Value))
                    {
                        selectedItem = it;
                    }
                }
                return new ListParameter(parameter, selectedItem) { Items = items };
               
            }
            throw new NotSupportedException(string.Format("Parameters of type {0} is not supported", parameter.Type));
        }

    	/// <summary>
    	/// Works only for parameters that implement IStateful&lt;ParameterState&gt;. Any other
    	/// parameter throws NotSupportedException.
    	/// </summary>
    	public static ParameterState GetParametersStates(IBaseParameter parameterVm)
        {
            var statefuleParam = parameterVm as IStateful<ParameterState>;
            if (statefuleParam != null)
            {
                var state = statefuleParam.GetState();
                // A state returned from here is marked IsLot only for a lots parameter.
                state.IsLot = parameterVm is LotsParameter;
                return state;
            }

            throw new NotSupportedException(string.Format("Parameters of type is not supported"));
        }

        private static T ValueOrDefault<T>(object val, T defaultVal)
        {
            if (val == null || val.Equals(default(T)))
            {
                return defaultVal;
            }

            try
            {
                return (T)Convert.ChangeType(val, typeof(T));
            }
            catch
            {
                return defaultVal;
            }
        }
    }
}
