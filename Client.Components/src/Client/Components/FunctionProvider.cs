/*
 * Cast converts an object to ViewModelBase<Instrument> with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel;
using Model;

namespace Client.Components
{
    internal sealed class FunctionProvider
    {
        internal static ViewModelBase<Instrument> Cast(object value)
        {
            return value as ViewModelBase<Instrument>;
        }
    }
}
