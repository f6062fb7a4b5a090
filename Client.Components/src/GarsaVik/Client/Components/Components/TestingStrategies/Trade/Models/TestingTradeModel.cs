/*
 * Holds trade panel state for testing positions through BaseTradeModel. It changes only the
 * caption, which wraps the base caption with AssistantManager.FreeDatabase(3110) through
 * VectorInvoker.FreeDatabase.
 */
using System.Runtime.Serialization;
using Client.Components;
using GarsaVik.Client.Components.Models;
using GarsaVik.Client.ViewModel.Testing;

namespace GarsaVik.Client.Components.Components.TestingStrategies.Trade.Models
{
    [DataContract]
    internal sealed class TestingTradeModel : BaseTradeModel<TestingPositionsViewModel>
    {
        public override string Caption
        {
            get { return VectorInvoker.FreeDatabase(AssistantManager.FreeDatabase(3110), base.Caption); }
        }
    }
}
